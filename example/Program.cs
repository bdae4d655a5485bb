using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// Starts the game: plays the Unity engine's part, with a player's clicks typed as commands.
public static class Program
{
    /// <summary>
    /// Frame length in seconds. 1/64 is exact in binary floating point, so a wait of 1 or 0.5
    /// seconds splits into 64 or 32 whole frames with no leftover.
    /// </summary>
    public const float step = 1f / 64;

    public static void Main()
    {
        Console.WriteLine("Commands: start, play, 1 to 4 (a pad), wait SECONDS, metronome on, metronome off, again");
        Open("StartScreen");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Handle(line);
        }
    }

    // Loads a scene fresh and shows it.
    public static void Open(string scene)
    {
        // Registering every layout on each call does no harm, since the engine stores them by name
        // and a repeat replaces the entry. It also lets a test open any scene without running
        // Main.
        Engine.AddScene("StartScreen", Scenes.StartScreen);
        Engine.AddScene("MainScreen", Scenes.MainScreen);
        Engine.AddScene("GameOverScreen", Scenes.GameOverScreen);
        // LoadScene only marks the scene as pending. The frame that follows clears the running
        // behaviours, builds the layout and runs Start, so Show sees the new scene.
        SceneManager.LoadScene(scene);
        Engine.RunFrame(step);
        Show();
    }

    // One command line: the click it stands for, then a frame, then what the screen shows.
    public static void Handle(string line)
    {
        var command = line.Trim();
        var main = Engine.scene == "MainScreen";
        if (command == "start" && Engine.scene == "StartScreen")
        {
            Scenes.startScreen.StartAction();
        }
        else if (command == "play" && main)
        {
            Scenes.game.PlayButtonAction();
        }
        else if (main && int.TryParse(command, out var pad) && pad >= 1 && pad <= 4)
        {
            // The scene's event wiring: the pad's feedback, then the move.
            Scenes.pads[pad - 1].OnPointerDown(new PointerEventData());
            Scenes.game.HitAction(Scenes.pads[pad - 1].gameObject);
        }
        else if (command == "metronome on" && main)
        {
            Scenes.metronome.Play();
        }
        else if (command == "metronome off" && main)
        {
            Scenes.metronome.Stop();
        }
        else if (command == "again" && Engine.scene == "GameOverScreen")
        {
            Scenes.gameOverScreen.PlayAgainAction();
        }
        else if (command.StartsWith("wait ") && float.TryParse(command.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds > 0)
        {
            // For "wait 0.1": six frames of 1/64 s take 0.09375 s, and a seventh of about 0.00625
            // s takes the rest. The invariant-culture parse reads "0.5" the same on every machine.
            for (; seconds > 0; seconds -= step)
            {
                Engine.RunFrame(Math.Min(step, seconds));
            }
            Show();
            // Returns without the extra frame other commands get, so the clock moves by exactly
            // the waited time.
            return;
        }
        else
        {
            // Unknown text, a command from another scene, a pad such as 5, or a wait of zero or
            // less ends here with no frame run.
            Console.WriteLine("\"" + command + "\" is not a command of the " + Engine.scene);
            return;
        }
        // One frame after the action lets what it asked for, such as a scene load, take effect
        // before the screen is described.
        Engine.RunFrame(step);
        Show();
    }

    static void Show()
    {
        var screen = "[" + Engine.scene + "]";
        if (Engine.scene == "MainScreen")
        {
            var game = Scenes.game;
            var hourglass = Scenes.hourglass;
            screen += " " + game.promptText.text.Replace("\n", " / ") + " | highlight: " + Shown(Scenes.players.player1Highlight, Scenes.players.player2Highlight);
            if (game.player1TurnPanel.activeSelf || game.player2TurnPanel.activeSelf)
            {
                screen += " | turn banner: " + Shown(game.player1TurnPanel, game.player2TurnPanel);
            }
            screen += " | hourglass: top " + hourglass.hourglassTop.localScale.y.ToString("0.00", CultureInfo.InvariantCulture)
                + ", bottom " + hourglass.hourglassBottom.localScale.y.ToString("0.00", CultureInfo.InvariantCulture)
                + (hourglass.sandLine.activeSelf ? ", sand running" : "");
            if (game.gameOverPanel.activeSelf)
            {
                screen += " | game over panel";
            }
        }
        else if (Engine.scene == "GameOverScreen")
        {
            screen += " winner: " + Scenes.gameOverScreen.winnerText.text + " | figure: " + Shown(Scenes.gameOverScreen.player1, Scenes.gameOverScreen.player2);
        }
        Console.WriteLine(screen);
    }

    static string Shown(GameObject player1, GameObject player2)
    {
        if (player1.activeSelf && player2.activeSelf)
        {
            return "Player 1 and Player 2";
        }
        return player1.activeSelf ? "Player 1" : player2.activeSelf ? "Player 2" : "none";
    }
}
