/*
 * Handles the main menu: each public button handler logs an analytics design event and schedules a
 * private action by name with Invoke. That is how Play, Quit, Stay, MoreGames and RateUs are
 * reached while staying private. On Android, a stored RemoveAds value of 0 means ads run: Start
 * shows a banner, and PlayDelay and ExitAd request an interstitial. Otherwise the RemoveAds object
 * is hidden. Escape passes control to CheckForAnyLockedItem.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class MainMenuManager : MonoBehaviour {

	public static MainMenuManager Instance;
	public GameObject ExitPanel, UnLockAndPlayMore ; 
	public AudioSource audioSource;
	public string OnPlayLevelLoad;
	public GameObject BeforeGpMusic ;
	public string packageID;

	void Awake (){
		Instance = this;
	}

	void Start () {
		GameAnalytics.NewDesignEvent("UI_Navigation : Main_Menu_Screen : Screen_Opened");
		if (Application.platform == RuntimePlatform.Android) {
			if (PlayerPrefs.GetInt ("RemoveAds") == 0) {

				ConsoliAds.Instance.ShowBanner (0);

			} else {
				// Find only sees active objects, so this needs an active object named RemoveAds in
				// the scene once the purchase flag is set.
				GameObject.Find ("RemoveAds").SetActive (false);
			}
		}
	}
		
	void Update () {
		

		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameAnalytics.NewDesignEvent("UI_Navigation : Main_Menu_Screen : Escape_BtnClick");
			GameAnalytics.NewDesignEvent("UI_Navigation : Unlock_And_Play_More_Screen : Screen_Opened");
			CheckForAnyLockedItem.Instance.AnyLockedItem ();
		}

	}


	void Play(){
		SceneManager.LoadScene (OnPlayLevelLoad);
	}
	void Quit (){
		ExitPanel.SetActive (false);
		Application.Quit ();
	}
	void Stay(){
		ExitPanel.SetActive (false);
	}

	void MoreGames (){
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
	}

	void RateUs(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + packageID);

	}

	public void MoreGamesDelay(){
		GameAnalytics.NewDesignEvent("UI_Navigation : Main_Menu_Screen : MoreGames_BtnClick");
		Invoke ("MoreGames", 0f);

	}
		
	public void RateUsDelay(){
		GameAnalytics.NewDesignEvent("UI_Navigation : Main_Menu_Screen : RateUs_BtnClick");
		Invoke ("RateUs", 0f);

	}

	public void PlayDelay(){
		GameAnalytics.NewDesignEvent("UI_Navigation : Main_Menu_Screen : Play_BtnClick");
		GameAnalytics.NewDesignEvent ("UI_Navigation : Main_Menu_Screen : Screen_Closed");
		// Invoke defers Play even at zero delay, so the interstitial request below is made before
		// the scene change.
		Invoke ("Play", 0f);
		if (Application.platform == RuntimePlatform.Android) {
			if (PlayerPrefs.GetInt ("RemoveAds") == 0) {

				ConsoliAds.Instance.ShowInterstitial (0);

			}
		}
	}
	public void QuitDelay(){
		GameAnalytics.NewDesignEvent("UI_Navigation : Exit_Screen : Yes_BtnClick");
		GameAnalytics.NewDesignEvent("UI_Navigation : Exit_Screen : Screen_Closed");
		GameAnalytics.NewDesignEvent("UI_Navigation : Main_Menu_Screen : Screen_Closed");
		Invoke ("Quit", 0f);

	}
	public void StayDelay(){
		GameAnalytics.NewDesignEvent("UI_Navigation : Exit_Screen : No_BtnClick");
		GameAnalytics.NewDesignEvent("UI_Navigation : Exit_Screen : Screen_Closed");
		Invoke ("Stay", 0f);

	}
	/// <summary>
	/// SKU is passed unchanged to IAPPlugin.BuyProduct; this method writes no RemoveAds value
	/// itself.
	/// </summary>
	public void RemoveAdsFunction(string SKU){
		GameAnalytics.NewDesignEvent("UI_Navigation : Main_Menu_Screen : RemoveAds_BtnClick");
		IAPPlugin.BuyProduct(SKU);
	}
	public void RestoreFunction()
	{
		GameAnalytics.NewDesignEvent("UI_Navigation : Main_Menu_Screen : Restore_BtnClick");
		IAPPlugin.RestorePurchases();
	}

	public void ExitAd(){
		if (Application.platform == RuntimePlatform.Android) {
			if (PlayerPrefs.GetInt ("RemoveAds") == 0) {

				ConsoliAds.Instance.ShowInterstitial (0);

			}
		}
	}
}
