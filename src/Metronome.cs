/*
 * Loops three sounds at a fixed period, each shifted by its own delay. Play needs at least three
 * entries in both sounds and delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Metronome : MonoBehaviour
{
    public AudioSource[] sounds;
    public float period;
    public float[] delays;
    
    public static Metronome instance;

    void Awake()
    {
        instance = this;
    }

    public void Play()
    {
        // Each call starts another endless loop, so calling Play again without Stop layers
        // duplicate sounds.
        StartCoroutine(PlaySound(sounds[0], delays[0]));
        StartCoroutine(PlaySound(sounds[1], delays[1]));
        StartCoroutine(PlaySound(sounds[2], delays[2]));
    }
    
    public void Stop()
    {
        // Ends every loop started by Play; it does not touch the AudioSources themselves.
        StopAllCoroutines();
    }
    
    IEnumerator PlaySound(AudioSource sound, float delay)
    {
        while (true)
        {
            sound.PlayDelayed(delay);
            yield return new WaitForSeconds(period);
        }
    }
}
