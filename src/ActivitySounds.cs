/*
 * Holds the activity sound clips and plays each one through a single shared AudioSource on
 * request; other scripts reach it through the static Instance.
 */
using UnityEngine;

public class ActivitySounds : MonoBehaviour
{
    public static ActivitySounds Instance;
    public AudioSource audioSource;
    public AudioClip WashS, ScreenShotS, WaterS, PatchRemovingS, EyeBrowPluckingS, ItemDoneS, PimplePopingS, ActivityDoneS;
	// Use this for initialization
	void Start ()
    {
        // Instance is assigned in Start, not Awake, so a script that reads it in its own Awake, or
        // before this object starts, finds it unset.
        Instance = this;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void ItemDoneSound()
    {
        // PlayOneShot lets clips overlap on the one source instead of cutting off a sound that is
        // still playing.
        audioSource.PlayOneShot(ItemDoneS);
    }
    public void WashSound()
    {
        audioSource.PlayOneShot(WashS);
    }
    public void ScreenShotSound()
    {
        audioSource.PlayOneShot(ScreenShotS);
    }
    public void WaterSound()
    {
        audioSource.PlayOneShot(WaterS);
    }
    public void PatchRemovingSound()
    {
        audioSource.PlayOneShot(PatchRemovingS);
    }
    public void EyeBrowPluckingSound()
    {
        audioSource.PlayOneShot(EyeBrowPluckingS);
    }
    public void PimplePopingSound()
    {
        audioSource.PlayOneShot(PimplePopingS);
    }
    public void ActivityDoneSound()
    {
        audioSource.PlayOneShot(ActivityDoneS);
    }
}
