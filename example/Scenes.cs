/*
 * Builds each scene's objects in code and keeps the components that the game and the console
 * driver need in static fields. The engine calls one of the three methods by scene name when a
 * load takes effect, so after a load that scene's fields point at its new objects.
 */
using UnityEngine;
using UnityEngine.UI;

// The layout of the three scenes, built in code as the scene files would hold it.
public static class Scenes
{
    public static StartScreenManager startScreen;
    public static GameManager game;
    public static PlayerManager players;
    public static PatternManager patterns;
    public static HourglassManager hourglass;
    public static Metronome metronome;
    public static PadController[] pads;
    public static GameOverScreenManager gameOverScreen;

    /// <summary>
    /// Sets the active flag before adding the component, because adding a MonoBehaviour calls its
    /// Awake at once.
    /// </summary>
    static T Make<T>(string name, bool active = true) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return gameObject.AddComponent<T>();
    }

    public static void StartScreen()
    {
        startScreen = Make<StartScreenManager>("StartScreenManager");
    }

    public static void MainScreen()
    {
        players = Make<PlayerManager>("PlayerManager");
        players.player1Highlight = new GameObject("Player 1 highlight");
        players.player2Highlight = new GameObject("Player 2 highlight");
        patterns = Make<PatternManager>("PatternManager");

        hourglass = Make<HourglassManager>("HourglassManager");
        hourglass.hourglass = new GameObject("Hourglass");
        hourglass.hourglassTop = Make<RectTransform>("Hourglass top");
        hourglass.hourglassBottom = Make<RectTransform>("Hourglass bottom");
        // The top keeps the default scale y of 1 and the bottom starts at 0, with topSand set to
        // the full maxSand of 10.
        hourglass.hourglassBottom.localScale = new Vector3(1, 0, 1);
        hourglass.hourglassFlipAnimator = Make<Animator>("Hourglass flip");
        hourglass.sandLine = new GameObject("Sand line");
        hourglass.sandLine.SetActive(false);
        hourglass.maxSand = 10;
        hourglass.topSand = 10;

        metronome = Make<Metronome>("Metronome");
        metronome.sounds = new[] { Make<AudioSource>("Drum"), Make<AudioSource>("Rattle"), Make<AudioSource>("Gong") };
        // Period and delays are in seconds; a test counts each of the three sounds twice in the
        // first 2 seconds after the metronome starts.
        metronome.period = 2;
        metronome.delays = new[] { 0f, 0.5f, 1f };

        pads = new PadController[4];
        for (var i = 0; i < pads.Length; i++)
        {
            var pad = new GameObject("Pad " + (i + 1));
            // The Animator and AudioSource go on first, so they are already there to be found when
            // PadController's Awake runs inside AddComponent.
            pad.AddComponent<Animator>();
            pad.AddComponent<AudioSource>();
            pads[i] = pad.AddComponent<PadController>();
        }

        // GameManager is made last, and its fields are set after AddComponent, so they are still
        // null during its Awake. They are in place by its Start, which the next frame runs.
        game = Make<GameManager>("GameManager");
        game.promptText = Make<Text>("Prompt");
        game.timeText = Make<Text>("Time");
        game.recordButtonAnimator = Make<Animator>("Record button");
        // Panels start inactive. Each turn panel shares one object with its Animator, and Show
        // reports the panels by that object's active flag.
        game.gameOverPanel = Make<Animator>("Game over panel", false).gameObject;
        game.player1TurnAnimator = Make<Animator>("Player 1's turn", false);
        game.player1TurnPanel = game.player1TurnAnimator.gameObject;
        game.player2TurnAnimator = Make<Animator>("Player 2's turn", false);
        game.player2TurnPanel = game.player2TurnAnimator.gameObject;
    }

    public static void GameOverScreen()
    {
        gameOverScreen = Make<GameOverScreenManager>("GameOverScreenManager");
        gameOverScreen.winnerText = Make<Text>("Winner");
        gameOverScreen.player1 = new GameObject("Player 1 figure");
        gameOverScreen.player2 = new GameObject("Player 2 figure");
    }
}
