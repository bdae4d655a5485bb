/// <summary>
/// Static default display names, read by the game-over screen.
/// </summary>
public class Globals
{
    public static string player1Name = "Player 1";
    public static string player2Name = "Player 2";
}
