using UnityEngine;

/// <summary>
/// Plays frames in a loop on this object's SpriteRenderer while enabled; other scripts stop it
/// to hold a frame of their own.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    public Sprite[] frames;
    public float framesPerSecond = 30;
    float timer;

	void Update ()
    {
        timer += Time.deltaTime;
        GetComponent<SpriteRenderer>().sprite = frames[(int)(timer * framesPerSecond) % frames.Length];
	}
}
