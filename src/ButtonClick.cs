/*
 * Plays a scale tween and a click sound when a button is pressed, then a second scale tween when
 * the press finishes.
 */
using UnityEngine;


public class ButtonClick : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip btnClick;

    void Start()
    {
        
    }

    void Update()
    {

    }

    public void Click()
    {
        // Relies on component order: the first TweenScale on this object is the press and the
        // second is the release.
        this.gameObject.GetComponents<TweenScale>()[0].ResetToBeginning();
        this.gameObject.GetComponents<TweenScale>()[0].PlayForward();
        audioSource.PlayOneShot(btnClick);
    }

    public void ClickFinished()
    {
        this.gameObject.GetComponents<TweenScale>()[1].ResetToBeginning();
        this.gameObject.GetComponents<TweenScale>()[1].PlayForward();
    }
}
