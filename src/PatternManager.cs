/*
 * Stores the recorded pattern and the two replays of it as lists of hit objects, compared by
 * reference. GameManager clears a list when its step starts and appends each hit. It asks for a
 * full match (same length and same order) and a newest-hit check, which lets a correct partial
 * sequence keep going.
 */
using System.Collections.Generic;
using UnityEngine;

public class PatternManager : MonoBehaviour
{
    public List<GameObject> pattern = new List<GameObject>();
    public List<GameObject> repetition = new List<GameObject>();
    public List<GameObject> attempt = new List<GameObject>();

    public static PatternManager instance;

    void Awake()
    {
        instance = this;
    }

    public void AppendToPattern(GameObject hit)
    {
        pattern.Add(hit);
    }
    
    public void AppendToRepetition(GameObject hit)
    {
        repetition.Add(hit);
    }

    public void AppendToAttempt(GameObject hit)
    {
        attempt.Add(hit);
    }
    
    public void ResetPattern()
    {
        pattern.Clear();
    }
    
    public void ResetRepetition()
    {
        repetition.Clear();
    }

    public void ResetAttempt()
    {
        attempt.Clear();
    }

    public bool CheckRepetition()
    {
        var success = true;
        // A shorter partial replay fails this check but can still pass CheckRepetitionHit, so play
        // continues.
        if (repetition.Count != pattern.Count)
        {
            return false;
        }
        
        for (var i = 0; i < repetition.Count; i++)
        {
            if (repetition[i] != pattern[i])
            {
                success = false;
                break;
            }
        }
        
        return success;
    }

    public bool CheckAttempt()
    {
        var success = true;
        if (attempt.Count != pattern.Count)
        {
            return false;
        }
        
        for (var i = 0; i < attempt.Count; i++)
        {
            if (attempt[i] != pattern[i])
            {
                success = false;
                break;
            }
        }
        
        return success;
    }

    public bool CheckRepetitionHit()
    {
        var success = true;
        // Longer than the pattern means an extra hit, which can never match.
        if (repetition.Count > pattern.Count)
        {
            return false;
        }

        // Assumes at least one hit has been appended; on an empty list the index is -1 and the
        // lookup throws.
        var i = repetition.Count - 1;
        if (repetition[i] != pattern[i])
        {
            success = false;
        }
        
        return success;
    }
    
    public bool CheckAttemptHit()
    {
        var success = true;
        if (attempt.Count > pattern.Count)
        {
            return false;
        }

        // Same precondition as CheckRepetitionHit: this is only called after an append, so the
        // list is not empty.
        var i = attempt.Count - 1;
        if (attempt[i] != pattern[i])
        {
            success = false;
        }

        return success;
    }
}
