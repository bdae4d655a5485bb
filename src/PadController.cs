/*
 * Gives a pad immediate feedback on pointer down by setting the Pressed animation flag and playing
 * its sound. It needs an Animator and an AudioSource on the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PadController : MonoBehaviour, IPointerDownHandler
{
    Animator animator;
    AudioSource audioSource;

    void Awake()
    {
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        animator.SetBool("Pressed", true);
        audioSource.Play();
    }
}
