/*
 * Simulates an hourglass timer. While Running, Update moves topSand into bottomSand at one unit
 * per real second and scales both halves to match, switching to Empty when the top runs out.
 * GameManager drives it through Reset, Run and Stop. RecordSand saves how long the recording took,
 * and SetFlipped refills the top from that amount for each later turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class HourglassManager : MonoBehaviour
{
    public GameObject hourglass;
    public RectTransform hourglassTop;
    public RectTransform hourglassBottom;
    public Animator hourglassFlipAnimator;
    public GameObject sandLine;

    public float maxSand;
    /// <summary>
    /// Elapsed recording time, since bottomSand equals maxSand minus what remains on top.
    /// </summary>
    public float recordedBottomSand;
    public float topSand;
    public float bottomSand;
    public float extraTime = .5f;

    public enum HourglassState
    {
        Stopped,
        Running,
        Empty
    }

    public HourglassState state;
    public bool isFlipped = false;
    
    Vector3 topScale = new Vector3();
    Vector3 bottomScale = new Vector3();
    
    public static HourglassManager instance;

    void Awake()
    {
        instance = this;
    }
    
    public void Run()
    {
        state = HourglassState.Running;
        sandLine.SetActive(true);
    }
    
    public void Stop()
    {
        state = HourglassState.Stopped;
        sandLine.SetActive(false);
    }

    public void RecordSand()
    {
        recordedBottomSand = bottomSand;
    }

    public void SetFlipped()
    {
        // The top holds at most maxSand, so a recording that emptied the hourglass stays in scale.
        topSand = System.Math.Min(recordedBottomSand + extraTime, maxSand);
        // With maxSand 10 and recordedBottomSand 3, the top gets 3.5 under the default extraTime
        // and the bottom gets 6.5.
        bottomSand = maxSand - topSand;
        isFlipped = true;
    }

    public void Reset()
    {
        state = HourglassState.Stopped;
        topSand = maxSand;
        recordedBottomSand = 0;
        bottomSand = 0;
        isFlipped = false;
    }

    public void AnimateHourglass()
    {
        // Each half is scaled vertically by its share of maxSand, so 3.5 of 10 gives a y scale of
        // 0.35.
        topScale.Set(1, topSand / maxSand, 1);
        bottomScale.Set(1, bottomSand / maxSand, 1);
        hourglassTop.localScale = topScale;
        hourglassBottom.localScale = bottomScale;
    }

    public void AnimateFlip()
    {
        hourglassFlipAnimator.SetBool("Flip", true);
    }

    // Update is called once per frame
    void Update()
    {
        if (state == HourglassState.Running && topSand > 0)
        {
            topSand -= Time.deltaTime;
            bottomSand = maxSand - topSand;
            AnimateHourglass();
            
            // topSand can overshoot below zero by up to one frame's deltaTime before the state
            // becomes Empty.
            if (topSand <= 0)
            {
                state = HourglassState.Empty;
                sandLine.SetActive(false);
            }
        }
    }
}
