/*
 * Fills a status bar image on each repeated call. Once it is full, it logs the screen closing,
 * shows an interstitial on Android unless RemoveAds is set, and loads loadLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;


public class LoadingManager : MonoBehaviour {
	public GameObject StatusBar ;
	public string loadLevel;

	void Awake (){

	}

	void Start () {
		GameAnalytics.NewDesignEvent("UI_Navigation : Loading_Screen : Screen_Opened");
		InvokeRepeating ("StatusBarProgress", 0, Time.deltaTime);
	}


	public void LoadLevel(){
		GameAnalytics.NewDesignEvent("UI_Navigation : Loading_Screen : Screen_Closed");
		if (Application.platform == RuntimePlatform.Android) {
			if (PlayerPrefs.GetInt ("RemoveAds") == 0) {

				ConsoliAds.Instance.ShowInterstitial (0);

			}
		}
		SceneManager.LoadScene (loadLevel);
	}

	void Update () {

	}

	public void StatusBarProgress(){
		
		StatusBar.GetComponent<Image> ().fillAmount += 0.3f * Time.deltaTime;

		// fillAmount is clamped to 1, so this equality is reached; at 60 fps each call adds 0.005.
		if (StatusBar.GetComponent<Image> ().fillAmount == 1) {
			LoadLevel ();
		}
	}
}
