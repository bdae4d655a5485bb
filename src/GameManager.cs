/*
 * Runs one round of a two-player call-and-repeat game. One player records a sequence of pad hits
 * against the hourglass, then proves they can repeat it. The turn passes to the other player, who
 * must reproduce the same sequence. GameState tracks which step the round is in. HitAction and
 * PlayButtonAction move the state forward, and Update ends a timed step when the hourglass runs
 * dry. All of this goes through the static instances of PlayerManager, PatternManager and
 * HourglassManager, so those must have run Awake before this code uses them. A failed repetition
 * or attempt ends the game and loads the game-over scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Text promptText;
    public Text timeText;
    public Animator recordButtonAnimator;

    public GameObject gameOverPanel;

    public GameObject player1TurnPanel;
    public Animator player1TurnAnimator;
    public GameObject player2TurnPanel;
    public Animator player2TurnAnimator;

    /// <summary>
    /// Each Waiting state is left by the first hit, which starts the timed step and also counts as
    /// that step's first element.
    /// </summary>
    public enum GameState
    {
        Idle,
        WaitingForRecord,
        Recording,
        WaitingForRepeat,
        Repeating,
        WaitingForAttempt,
        Attempting,
        GameOver
    }

    public GameState state;

    // Start is called before the first frame update
    void Start()
    {
        // currentPlayer starts as None, so this first switch makes Player1 the first to play.
        ChangePlayer();
        RefreshText();
    }

    void ChangePlayer()
    {
        PlayerManager.instance.ChangePlayer();
        
        if (PlayerManager.instance.currentPlayer == PlayerManager.Player.Player1)
        {
            player1TurnPanel.SetActive(true);
            player1TurnAnimator.SetBool("Fade", true);
        }
        else if (PlayerManager.instance.currentPlayer == PlayerManager.Player.Player2)
        {
            player2TurnPanel.SetActive(true);
            player2TurnAnimator.SetBool("Fade", true);
        }

        // Invoke finds the method by its name string, so renaming HidePlayerTurnPanels would stop
        // the panels from hiding without any compile error.
        Invoke("HidePlayerTurnPanels", 1.0f);
    }

    void HidePlayerTurnPanels()
    {
        player1TurnPanel.SetActive(false);
        player2TurnPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Each handler below moves state out of its timed step and stops the hourglass, so this
        // fires once per emptying and not on every later frame.
        if (HourglassManager.instance.state == HourglassManager.HourglassState.Empty)
        {
            if (state == GameState.Recording)
            {
                StopRecording();
            }
            else if (state == GameState.Repeating)
            {
                FailRepetition();
            }
            else if (state == GameState.Attempting)
            {
                FailAttempt();
            }
        }
    }

    public void HitAction(GameObject hit)
    {
        switch (state)
        {
            case GameState.Idle:
                break;
            case GameState.WaitingForRecord:
                // Record clears the pattern, so it must run before the first hit is appended, or
                // that hit would be lost.
                Record();
                PatternManager.instance.AppendToPattern(hit);
                break;
            case GameState.Recording:
                PatternManager.instance.AppendToPattern(hit);
                break;
            case GameState.WaitingForRepeat:
                Repeat();
                PatternManager.instance.AppendToRepetition(hit);
                // A complete match succeeds at once. Otherwise only the newest hit is checked, so
                // a correct prefix lets play continue. For example, with pattern A,B,C and
                // repetition A,B, the full check fails on length but B matches B.
                if (PatternManager.instance.CheckRepetition())
                {
                    SucceedAtRepetition();
                }
                else if (!PatternManager.instance.CheckRepetitionHit())
                {
                    FailRepetition();
                }
                break;
            case GameState.Repeating:
                PatternManager.instance.AppendToRepetition(hit);
                if (PatternManager.instance.CheckRepetition())
                {
                    SucceedAtRepetition();
                }
                else if (!PatternManager.instance.CheckRepetitionHit())
                {
                    FailRepetition();
                }
                break;
            case GameState.WaitingForAttempt:
                Attempt();
                PatternManager.instance.AppendToAttempt(hit);
                if (PatternManager.instance.CheckAttempt())
                {
                    SucceedAtAttempt();
                }
                else if (!PatternManager.instance.CheckAttemptHit())
                {
                    FailAttempt();
                }
                break;
            case GameState.Attempting:
                PatternManager.instance.AppendToAttempt(hit);
                if (PatternManager.instance.CheckAttempt())
                {
                    SucceedAtAttempt();
                }
                else if (!PatternManager.instance.CheckAttemptHit())
                {
                    FailAttempt();
                }
                break;
        }
    }
    
    /// <summary>
    /// Only Idle (arm recording) and Recording (finish early) react to the button; every other
    /// state ignores it.
    /// </summary>
    public void PlayButtonAction()
    {
        Debug.Log("Play button action");
        
        switch (state)
        {
            case GameState.Idle:
                state = GameState.WaitingForRecord;
                recordButtonAnimator.SetBool("Waiting", true);
                RefreshText();
                break;
            case GameState.WaitingForRecord:
                break;
            case GameState.Recording:
                StopRecording();
                break;
            case GameState.WaitingForRepeat:
                break;
            case GameState.Repeating:
                break;
            case GameState.WaitingForAttempt:
                break;
            case GameState.Attempting:
                break;
        }
    }

    /// <summary>
    /// The int is cast with no range check. A value outside 0 to 7 gives an unnamed state, which
    /// RefreshText shows as its number.
    /// </summary>
    public void SetGameState(int state)
    {
        this.state = (GameState) state;
    }
    
    public void Record()
    {
        state = GameState.Recording;
        PatternManager.instance.ResetPattern();
        // Reset fills the top to maxSand and zeroes the saved sand, so the recording can last at
        // most one full hourglass.
        HourglassManager.instance.Reset();
        HourglassManager.instance.Run();
        recordButtonAnimator.SetBool("Recording", true);
        RefreshText();
    }
    
    public void StopRecording()
    {
        state = GameState.WaitingForRepeat;
        HourglassManager.instance.Stop();
        // Must come after Stop and before SetFlipped, because SetFlipped reads the
        // recordedBottomSand saved here.
        HourglassManager.instance.RecordSand();
        HourglassManager.instance.SetFlipped();
        HourglassManager.instance.AnimateFlip();
        HourglassManager.instance.AnimateHourglass();
        // The hourglass is left Stopped, so Update ignores it until the first repetition hit calls
        // Run.
        recordButtonAnimator.SetBool("Hidden", true);
        RefreshText();
    }

    public void Repeat()
    {
        state = GameState.Repeating;
        PatternManager.instance.ResetRepetition();
        // Refills the top from the recorded sand each time, so every repetition and attempt gets
        // the recorded time plus the extra time, at most a full hourglass.
        HourglassManager.instance.SetFlipped();
        HourglassManager.instance.Run();
        RefreshText();
    }

    /// <summary>
    /// The recorded pattern is kept, and the other player becomes current to make the attempt.
    /// </summary>
    public void SucceedAtRepetition()
    {
        HourglassManager.instance.Stop();
        state = GameState.WaitingForAttempt;
        ChangePlayer();
        RefreshText();
    }

    public void FailRepetition()
    {
        HourglassManager.instance.Stop();
        state = GameState.Idle;
        // Lose runs synchronously up to its first yield, so state is already GameOver when
        // RefreshText runs next.
        StartCoroutine(Lose());
        RefreshText();
    }
    
    public void Attempt()
    {
        state = GameState.Attempting;
        PatternManager.instance.ResetAttempt();
        HourglassManager.instance.SetFlipped();
        HourglassManager.instance.Run();
        RefreshText();
    }

    /// <summary>
    /// currentPlayer is not switched here, so the player who just succeeded records the next
    /// challenge.
    /// </summary>
    public void SucceedAtAttempt()
    {
        HourglassManager.instance.Stop();
        state = GameState.Idle;
        recordButtonAnimator.SetBool("Idle", true);
        HourglassManager.instance.Reset();
        HourglassManager.instance.AnimateFlip();
        HourglassManager.instance.AnimateHourglass();
        RefreshText();
    }

    public void FailAttempt()
    {
        HourglassManager.instance.Stop();
        state = GameState.Idle;
        StartCoroutine(Lose());
        RefreshText();
    }

    public IEnumerator Lose()
    {
        state = GameState.GameOver;
        gameOverPanel.SetActive(true);
        gameOverPanel.GetComponent<Animator>().SetBool("Fade", true);
        // The current player is the one who failed, so SetWinner picks the other one.
        PlayerManager.instance.SetWinner();

        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene("GameOverScreen");
    }

    public void RefreshText()
    {
        // Acts as a fallback for any state value the switch does not name.
        promptText.text = state.ToString();
        
        switch (state)
        {
            case GameState.Idle:
                promptText.text = "Ugnug!";
                break;
            case GameState.WaitingForRecord:
                promptText.text = "Record a challenge!";
                break;
            case GameState.Recording:
                promptText.text = "Recording...";
                break;
            case GameState.WaitingForRepeat:
                promptText.text = "Prove it's repeatable!";
                break;
            case GameState.Repeating:
                promptText.text = "Proving...";
                break;
            case GameState.WaitingForAttempt:
                promptText.text = "Next player," + "\n" + "repeat or be sacrificed!";
                break;
            case GameState.Attempting:
                promptText.text = "Attempting...";
                break;
            case GameState.GameOver:
                promptText.text = "Game Over" + "\n" + "Sacrifice!";
                break;
        }
    }
}
