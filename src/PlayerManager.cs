/*
 * Tracks whose turn it is and highlights that player. The winner is kept in a static field so it
 * survives the scene load to the game-over screen.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public enum Player
    {
        None,
        Player1,
        Player2
    }
    
    public GameObject player1Highlight;
    public GameObject player2Highlight;
    
    public Player currentPlayer;
    
    public static Player winner;

    public static PlayerManager instance;

    void Awake()
    {
        instance = this;
    }

    public void ChangePlayer()
    {
        // None or Player2 becomes Player1, and Player1 becomes Player2, so the first call always
        // starts with Player1.
        currentPlayer = currentPlayer == Player.Player2 || currentPlayer == Player.None ? Player.Player1 : Player.Player2;
        HighlightCurrentPlayer();
    }

    public void SetWinner()
    {
        // The current player is taken to be the loser, so the winner is the other player; None
        // stays None.
        winner = currentPlayer == Player.None ? Player.None : (currentPlayer == Player.Player2 ? Player.Player1 : Player.Player2);
    }

    public static void ResetWinner()
    {
        winner = Player.None;
    }

    public void HighlightCurrentPlayer()
    {
        player1Highlight.SetActive(currentPlayer == Player.Player1 ? true : false);
        player2Highlight.SetActive(currentPlayer == Player.Player2 ? true : false);
    }
}
