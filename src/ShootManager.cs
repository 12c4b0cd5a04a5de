/*
 * Drives the photo-shoot screen. It swaps the background material by name and starts the closing
 * polaroid tween.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class ShootManager : MonoBehaviour
{
    public Material[] BgMats;
	public ParticleSystem StarParticles;
	public AudioSource audiosSource;
	public AudioClip activityDoneClip;
    public GameObject Bg;
    public GameObject BGPanel;
    public GameObject PolariodWithTween;

    void Start ()
    {		
	}	
	void Update ()
    {
	}
    public void OnSelectChangeBg(GameObject scenery)
    {
        // A material is chosen when its name equals the clicked scenery object's name. The panel
        // is hidden, and the particles and sound play, even when no name matches.
        for (int i = 0; i < BgMats.Length; i++)
        {
            if (BgMats[i].name == scenery.name)
            {
                Bg.GetComponent<MeshRenderer>().material = BgMats[i];
                GameAnalytics.NewDesignEvent("UI_Navigation : Shoot_Screen : ScreenShot_BtnClick");
                GameAnalytics.NewDesignEvent("BgChanged "+ BgMats[i].name);
                GameAnalytics.NewDesignEvent("UI_Navigation : Shoot_Screen : Item_Selected :(" + BgMats[i].name + ")");
            }
            BGPanel.SetActive(false);
        }
        StarParticles.Play();
        audiosSource.PlayOneShot(activityDoneClip);
    }
    public void PlayTween()
    {
        // Marks the game as finished in Constants before the polaroid tween is rewound and played
        // forward.
        Constants.isEnd = true;
        Constants.isGameDone = true;
        GameAnalytics.NewDesignEvent("UI_Navigation : Shoot_Screen : ScreenShot_BtnClick");
        GameAnalytics.NewDesignEvent("ScreenShotCapturedAndGameCompleted");
        PolariodWithTween.SetActive(true);
        PolariodWithTween.GetComponent<TweenPosition>().ResetToBeginning();
        PolariodWithTween.GetComponent<TweenPosition>().PlayForward();
    }
}
