/*
 * Shows the result on the game-over scene. Start reads the static winner that PlayerManager kept
 * across the scene load. It shows that player's name from Globals and activates only that player's
 * object. If winner is None, the text keeps its scene value and both objects are hidden.
 * Play-again clears the winner and returns to the main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScreenManager : MonoBehaviour
{
    public Text winnerText;
    public GameObject player1;
    public GameObject player2;

    private PlayerManager.Player winner;

    // Start is called before the first frame update
    void Start()
    {
        winner = PlayerManager.winner;
        SetWinnerText();
        ShowWinner();
    }
    
    public void SetWinnerText()
    {
        if (winner == PlayerManager.Player.Player1)
        {
            winnerText.text = Globals.player1Name;
        } else if (winner == PlayerManager.Player.Player2)
        {
            winnerText.text = Globals.player2Name;
        }
    }

    public void ShowWinner()
    { 
        player1.SetActive(winner == PlayerManager.Player.Player1 ? true : false);
        player2.SetActive(winner == PlayerManager.Player.Player2 ? true : false);
    }

    public void PlayAgainAction()
    {
        // Cleared first so the stored winner does not carry into the next game.
        PlayerManager.ResetWinner();
        SceneManager.LoadScene("MainScreen");
    }
}
