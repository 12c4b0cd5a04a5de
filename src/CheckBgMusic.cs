using UnityEngine;

/// <summary>
/// Keeps one background music object across scenes; later copies destroy themselves.
/// </summary>
public class CheckBgMusic : MonoBehaviour {
    public static CheckBgMusic instance;
	// Use this for initialization
	void Start () {
        // Runs in Start, so a duplicate survives one frame and may play before being destroyed.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
