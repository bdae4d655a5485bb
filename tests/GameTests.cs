/*
 * Checks the game rules by driving a main-screen scene with the same console commands a player
 * types, then reading scene objects and captured output. xUnit builds a new instance for each
 * test, and its constructor sends output to a StringWriter and loads the main screen. Tests that
 * need a second fresh game call Program.Open partway. A few tests call manager methods directly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;
using Player = PlayerManager.Player;

// The engine stand-in is static: these tests run one at a time, each on a freshly loaded scene,
// and play it through the example's command handler.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Program.Open("MainScreen");
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Handle(line);
        }
    }

    static string Prompt => Scenes.game.promptText.text;

    /// <summary>
    /// On the start screen, "play" is refused with a message and no frame. "start" opens the main
    /// screen with Player 1 highlighted and the turn banner up; the banner is gone within one
    /// second.
    /// </summary>
    [Fact]
    public void StartOpensTheMainScreenOnPlayer1sTurn()
    {
        Program.Open("StartScreen");
        Play("play");
        Assert.Contains("\"play\" is not a command of the StartScreen", output.ToString());
        Assert.Equal("StartScreen", Engine.scene);
        Play("start");
        Assert.Equal("MainScreen", Engine.scene);
        Assert.Equal("Ugnug!", Prompt);
        Assert.True(Scenes.players.player1Highlight.activeSelf);
        Assert.False(Scenes.players.player2Highlight.activeSelf);
        Assert.True(Scenes.game.player1TurnPanel.activeSelf);
        Play("wait 1");
        Assert.False(Scenes.game.player1TurnPanel.activeSelf);
    }

    [Fact]
    public void APadTapPlaysItsFeedbackAndWhileIdleChangesNothing()
    {
        Play("2");
        Assert.True(Scenes.pads[1].GetComponent<Animator>().GetBool("Pressed"));
        Assert.Contains("Pad 2 sounds", output.ToString());
        Assert.Equal(State.Idle, Scenes.game.state);
        Assert.Empty(Scenes.patterns.pattern);
    }

    /// <summary>
    /// A second play before any pad changes nothing. Pads then record, including one after a wait,
    /// and play ends the recording by flipping the hourglass.
    /// </summary>
    [Fact]
    public void RecordingEndsWithThePlayButtonOrWhenTheSandRunsOut()
    {
        Play("play");
        Assert.Equal("Record a challenge!", Prompt);
        Play("play");
        Assert.Equal(State.WaitingForRecord, Scenes.game.state);
        Assert.Equal("Record a challenge!", Prompt);
        Play("1", "2", "wait 1", "3");
        Assert.Equal("Recording...", Prompt);
        Assert.True(Scenes.hourglass.sandLine.activeSelf);
        Assert.Equal(3, Scenes.patterns.pattern.Count);
        Play("play");
        Assert.Equal("Prove it's repeatable!", Prompt);
        Assert.True(Scenes.hourglass.hourglassFlipAnimator.GetBool("Flip"));
        Assert.False(Scenes.hourglass.sandLine.activeSelf);

        // Fresh game with no second play: 11 seconds after one pad, past the maxSand of 10, the
        // state is WaitingForRepeat.
        Program.Open("MainScreen");
        Play("play", "1", "wait 11");
        Assert.Equal(State.WaitingForRepeat, Scenes.game.state);
        Assert.Equal(1, Scenes.hourglass.hourglassTop.localScale.y);
        Assert.Equal(0, Scenes.hourglass.hourglassBottom.localScale.y);
    }

    [Fact]
    public void ProvingTheSamePatternPassesTheTurnAndAWrongPadLoses()
    {
        Play("play", "1", "2", "play", "1", "2");
        Assert.Equal("Next player,\nrepeat or be sacrificed!", Prompt);
        Assert.Equal(Player.Player2, Scenes.players.currentPlayer);

        Program.Open("MainScreen");
        // The repeat 1 then 3 goes wrong at its second pad, so Player 1 loses and the winner is
        // Player 2.
        Play("play", "1", "2", "play", "1", "3");
        Assert.Equal(State.GameOver, Scenes.game.state);
        Assert.Equal(Player.Player2, PlayerManager.winner);
    }

    [Fact]
    public void AttemptingTheSamePatternEndsTheRoundAndRunningOutOfSandLoses()
    {
        // After Player 1 proves 1, 2, Player 2's matching attempt ends the round.
        Play("play", "1", "2", "play", "1", "2", "1", "2");
        Assert.Equal("Ugnug!", Prompt);
        Assert.Equal(1, Scenes.hourglass.hourglassTop.localScale.y);
        Assert.Equal(0, Scenes.hourglass.hourglassBottom.localScale.y);
        Assert.Equal(Player.Player2, Scenes.players.currentPlayer);

        Program.Open("MainScreen");
        Play("play", "1", "2", "play", "1", "2", "1", "wait 2");
        Assert.Equal(State.GameOver, Scenes.game.state);
        Assert.Equal(Player.Player1, PlayerManager.winner);
    }

    [Fact]
    public void GameOverShowsThePanelThenTheWinnerAfterOneSecond()
    {
        // A wrong repeat shows the panel at once, but the scene changes only after a full second,
        // not at half.
        Play("play", "1", "play", "2");
        Assert.True(Scenes.game.gameOverPanel.activeSelf);
        Assert.Equal("Game Over\nSacrifice!", Prompt);
        Play("wait 0.5");
        Assert.Equal("MainScreen", Engine.scene);
        Play("wait 0.5");
        Assert.Equal("GameOverScreen", Engine.scene);
        Assert.Equal("Player 2", Scenes.gameOverScreen.winnerText.text);
        Assert.True(Scenes.gameOverScreen.player2.activeSelf);
        Assert.False(Scenes.gameOverScreen.player1.activeSelf);
    }

    [Fact]
    public void AgainClearsTheWinnerAndStartsWithPlayer1()
    {
        // "again" is accepted only on the game over screen, so these commands must reach it within
        // the one-second wait. The winner is a static field, so the test checks that it is reset.
        Play("play", "1", "2", "play", "1", "2", "3", "wait 1", "again");
        Assert.Equal("MainScreen", Engine.scene);
        Assert.Equal(Player.None, PlayerManager.winner);
        Assert.Equal(Player.Player1, Scenes.players.currentPlayer);
        Assert.Equal("Ugnug!", Prompt);
    }

    [Fact]
    public void TheMetronomeSoundsEveryPeriodUntilStopped()
    {
        Play("metronome on", "wait 2");
        foreach (var sound in new[] { "Drum sounds after 0 s", "Rattle sounds after 0.5 s", "Gong sounds after 1 s" })
        {
            // Counts the lines that the stub AudioSource prints for each PlayDelayed by splitting
            // on the message.
            Assert.Equal(2, output.ToString().Split(sound).Length - 1);
        }
        Play("metronome off");
        // Emptied after stopping, so the check covers only the next four seconds.
        output.GetStringBuilder().Clear();
        Play("wait 4");
        Assert.DoesNotContain("sounds", output.ToString());
    }

    [Fact]
    public void PatternChecksNeedTheSamePadsInOrderAndNoMore()
    {
        var patterns = Scenes.patterns;
        GameObject pad1 = Scenes.pads[0].gameObject, pad2 = Scenes.pads[1].gameObject;
        patterns.AppendToPattern(pad1);
        patterns.AppendToPattern(pad2);
        patterns.AppendToRepetition(pad1);
        // A correct prefix passes the per-pad check while the full check still fails. An extra pad
        // fails both, and an attempt with a wrong first pad fails at once.
        Assert.True(patterns.CheckRepetitionHit());
        Assert.False(patterns.CheckRepetition());
        patterns.AppendToRepetition(pad2);
        patterns.AppendToRepetition(pad2);
        Assert.False(patterns.CheckRepetitionHit());
        Assert.False(patterns.CheckRepetition());
        patterns.AppendToAttempt(pad2);
        Assert.False(patterns.CheckAttemptHit());
        patterns.AppendToAttempt(pad1);
        Assert.False(patterns.CheckAttempt());
    }

    [Fact]
    public void TheWinnerIsTheOtherPlayerAndNoneBeforeAnyTurn()
    {
        // The fresh scene's current player is Player 1, so the winner is Player 2.
        Scenes.players.SetWinner();
        Assert.Equal(Player.Player2, PlayerManager.winner);
        Scenes.players.currentPlayer = Player.None;
        Scenes.players.SetWinner();
        Assert.Equal(Player.None, PlayerManager.winner);
    }

    [Fact]
    public void TheRepeatTimeIsTheRecordedTimePlusTheExtraTime()
    {
        var hourglass = Scenes.hourglass;
        hourglass.bottomSand = 3.2f;
        hourglass.RecordSand();
        hourglass.SetFlipped();
        // The asserts fix the extra time at 0.5 s: 3.2 recorded gives 3.7 on top. The bottom gets
        // the rest of maxSand: 10 - 3.7 = 6.3. The 4 is decimal places.
        Assert.Equal(3.7f, hourglass.topSand, 4);
        Assert.Equal(6.3f, hourglass.bottomSand, 4);
    }
}
