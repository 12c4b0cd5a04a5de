/*
 * Runs the gameplay screen's UI: sound effects, the pause, fail, success, objective and rate
 * popups, scene changes, interstitials and the rewarded-video flow. RewaredVideo subscribes
 * UnLockCallBack to the ad's completion event and shows slot 2. The callback sends the reward to
 * one of three places according to Constants.isGameDone and Constants.isUsingBooster, which
 * ResetAllBools clears. Pausing, failing and completing start WaitToZeroTimeScale, which stops
 * time after a delay. The resume, restart, home and next buttons call RunTime before their Invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using GameAnalyticsSDK;

public class UIHelper : MonoBehaviour 
{
	public static UIHelper Instance;
	/// <summary>
	/// Seconds of scaled time that WaitToZeroTimeScale waits before setting Time.timeScale to 0.
	/// </summary>
	public float waitToTimeScaleZero;
	
	public AudioSource audioSource;
	public AudioClip btnClick;
	public AudioClip popUp;
	public AudioClip fail;
	public AudioClip success;

	public AudioSource gamePlay;

	/// <summary>
	/// Appended to the store address in RatePressed.
	/// </summary>
	public string packageID = string.Empty;

	public GameObject successPopUp;
	public GameObject failPopUp;
	public GameObject pausePopup;
	public GameObject revivePopup;
	public GameObject rateUsPopup;
	public GameObject objectivePopup;
	public GameObject[] Stars;
	public Text CashEarned;
	public Text TotalCash;
	public GameObject NoRewaredVideoAvailablePanel;
	public GameObject RewaredVideoAvailablePanel;

	int pauseCount;

	/// <summary>
	/// Preloads rewarded slot 2 on Android so the first press can find a video; Start does the same
	/// again.
	/// </summary>
	void Awake()
	{
		if(Application.platform == RuntimePlatform.Android)
	     {
			if(ConsoliAds.Instance)
			{
			ConsoliAds.Instance.LoadRewarded(2);
			}
		}
    }

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// Removes the handler so that a completion event raised after this component is destroyed no
	/// longer reaches it.
	/// </summary>
	void OnDestroy()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= UnLockCallBack ;
	}

	/// <summary>
	/// Hands out the reward of a finished rewarded video. With neither flag set, it unlocks the
	/// object given to GameObjectToUnLock. isGameDone alone goes to CheckForAnyLockedItem, and
	/// isUsingBooster alone goes to ToolManager. With both flags set, no branch runs. Each call
	/// unsubscribes itself, so one video pays out once.
	/// </summary>
	public void UnLockCallBack()
	{
		if(!Constants.isGameDone && !Constants.isUsingBooster)
        {
			Debug.Log("simpleItemCallBack");

			Constants.ActivityPrefs = gameObj.name;

			RewaredVideoAvailablePanel.SetActive(false);
			
			// This pref, keyed by the object's name, is what UnLockItem and the Unlock scripts
			// read back.
			PlayerPrefs.SetInt(Constants.ActivityPrefs,1);

			GameAnalytics.NewDesignEvent ("RewardedVideo : Rewared_Video_Successful_And_UnLocked_Item_Is  :" + gameObj.name);

		    UnLockItem();
		}
		else if(Constants.isGameDone && !Constants.isUsingBooster)
		{
            Debug.Log("gameDoneCallBack");
			CheckForAnyLockedItem.Instance.UnLockCallBack();
        }
		else if(Constants.isUsingBooster && !Constants.isGameDone)
        {
			Debug.Log("BoosterCallBack");
            ToolManager.Instance.UnLockCallBack();
        }

		ConsoliAds.onRewardedVideoAdCompletedEvent -= UnLockCallBack ;
    }

	GameObject gameObj;

	public void GameObjectToUnLock(GameObject obj)
	{
		gameObj = obj;
	}

	/// <summary>
	/// Looks the object up again by name with GameObject.Find, which finds only active objects, and
	/// hides its first child once the pref is 1.
	/// </summary>
	public void UnLockItem()
	{
	  if(PlayerPrefs.GetInt(gameObj.name,0) == 1)
	  {
		GameObject.Find(gameObj.name).transform.GetChild(0).gameObject.SetActive(false);
	  }
	}

	/// <summary>
	/// On Android, opens either the panel offering a video or the one saying none is ready. In the
	/// OSX editor, it grants the reward at once through UnLockCallBack, with no video. Other
	/// platforms do nothing.
	/// </summary>
	public void RewardedVideoBtnPressedAndCheckAvailibility()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
			{
				GameAnalytics.NewDesignEvent("RewardedVideo : Rewarded_Video_Available_Panel ");
				RewaredVideoAvailablePanel.SetActive(true);
			}
			else
			{
				GameAnalytics.NewDesignEvent("RewardedVideo : No_Rewarded_Video_Available_Panel ");
				NoRewaredVideoAvailablePanel.SetActive(true);
			}
		}

		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			UnLockCallBack();
		}
	}

	public void RewaredVideo()
	{
		Debug.Log("Before Binding");
		// Subscribes before showing, so the completion event is not missed, and only once, so a
		// video that did not play to the end leaves no second receiver.
		ConsoliAds.onRewardedVideoAdCompletedEvent -= UnLockCallBack ;
		ConsoliAds.onRewardedVideoAdCompletedEvent += UnLockCallBack ;
		Debug.Log("after Binding");
		ConsoliAds.Instance.ShowRewardedVideo(2);
		Debug.Log("rewarded Video");
		GameAnalytics.NewDesignEvent ("RewardedVideo : Rewared_Video_Has_Been_Showed ");
		// Starts loading the next video right after showing one, so slot 2 can be ready for the
		// next press.
		ConsoliAds.Instance.LoadRewarded(2);
	}
	

	void Start()
	{
		GameAnalytics.NewDesignEvent("UI_Navigation : SPA_Screen : Screen_Opened");

		// Resets the level-state flags in Constants, so values left by an earlier level don't
		// carry into this one.
		Instance = this;
		Constants.isEnd = false;
		Constants.isRewardedVideoShown = false;
		Constants.isLevelFailed = false;
		Constants.isLevelCompleted = false;
		Constants.isLevelPaused = false;
        Constants.isLevelFailedHealth = false;
        Constants.isLevelFailedTime = false;
		Constants.isLevelRevivePanel = false;
		ResetAllBools();

		if(Application.platform == RuntimePlatform.Android)
	     {
			if(ConsoliAds.Instance)
			{
				ConsoliAds.Instance.LoadRewarded(2);
			}
		 }

		// Creates the rate-us pref as 0 only when it is missing, so an existing value is kept.
		if(!PlayerPrefs.HasKey(Constants.RateUsPref))
		{
			PlayerPrefs.SetInt(Constants.RateUsPref,0);
			print("RateUsPref" + PlayerPrefs.GetInt(Constants.RateUsPref));
		}

		if(CheckBgMusic.instance)
		{
		   // Turns off the AudioSource on CheckBgMusic's object during gameplay; Home and Next
		   // turn it on again.
		   CheckBgMusic.instance.gameObject.GetComponent<AudioSource>().enabled = false;
		}
	}

	void Update () 
    {
	
	}

	public void Objective()
	{
		playPopUpSounds();
		objectivePopup.SetActive(true);
		Constants.isTutorailShowing = true;
	}
	
	public void Pause()
	{
		playButtonSounds();
		playPopUpSounds();
		StopGpMusic();
		pausePopup.SetActive(true);
		Constants.isLevelPaused = true;
		// Time stops waitToTimeScaleZero seconds later unless a button calls RunTime first.
		StartCoroutine(WaitToZeroTimeScale());
		// pauseCount counts the pauses on this screen load. Only the first pause shows an
		// interstitial, and only while RemoveAds is 0.
		pauseCount++;
	    if(pauseCount == 1 && Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("RemoveAds") == 0)
		{
		  ConsoliAds.Instance.ShowInterstitial(1);
		}
	}
	
	public void RateUs()
	{
		PlayerPrefs.Save(); 
		playPopUpSounds();
		rateUsPopup.SetActive(true);
	}
	
	/// <summary>
	/// Each Delay method plays the click and runs the named private method later through Invoke,
	/// which looks it up by this string, so the string must match the method's name.
	/// </summary>
	public void ResumeDelay()
	{
		playButtonSounds();
		RunTime();
		Invoke("Resume" ,1.0f);
	}
	
	public void PauseHomeDelay()
	{
		playButtonSounds();
		RunTime();
		Invoke("Home" ,1.0f);
		GameAnalytics.NewDesignEvent("UI_Navigation : Gameplay_Screen : Home_BtnClick");
		// Going home from pause shows an interstitial every time, while Pause shows one only on
		// the first pause.
		if(Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("RemoveAds") == 0)
		{
		 ConsoliAds.Instance.ShowInterstitial(1);
		}
	}
	
	public void RestartDelay()
	{
		playButtonSounds();
		RunTime();
		Invoke("Restart" ,1.0f);
		// The fail popup hides and the music restarts at once; the scene reload follows a second
		// later.
		failPopUp.SetActive(false);
		PlayGpMusic();
	}
	
	public void HomeDelay()
	{
		playButtonSounds();
		RunTime();
		Invoke("Home" ,1.0f);
	}

	public void CloseObjectivePressedDelay()
	{
		playButtonSounds();
		Invoke("CloseObjectivePressed" ,1.0f);
	}

	public void NextDelay()
	{
		playButtonSounds();
		RunTime();
		// A delay of 0 runs Next without waiting out a second.
		Invoke("Next" ,0.0f);
	}

	public void RatePressedDelay()
	{
		Invoke("RatePressed" ,0.0f);
	}

	public void RateLaterPressedDelay()
	{
		Invoke("RateLaterPressed" ,0.0f);
	}

	void CloseObjectivePressed()
	{
		objectivePopup.SetActive(false);
		Constants.isTutorailShowing = false;
	}
	
	void Resume()
	{
		PlayGpMusic();
		pausePopup.SetActive(false);
		Constants.isLevelPaused = false;
	}

	void PauseHome()
	{
		SceneManager.LoadScene("MainMenu");
		CheckBgMusic.instance.gameObject.GetComponent<AudioSource>().enabled = true;
	}
	
	void Restart()
	{
		SceneManager.LoadScene("GamePlay");
	}
	
	void Home()
	{
		SceneManager.LoadScene("MainMenu");
		if(CheckBgMusic.instance)
		{
            CheckBgMusic.instance.gameObject.GetComponent<AudioSource>().enabled = true;
		}
	}
	
	void Next()
	{
		SceneManager.LoadScene("LevelSelection");
		if(CheckBgMusic.instance)
		{
            CheckBgMusic.instance.gameObject.GetComponent<AudioSource>().enabled = true;
		}
	}

	void RatePressed()
	{
		playButtonSounds();
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + packageID);
	}

	void RateLaterPressed()
	{
		playButtonSounds();
		rateUsPopup.SetActive(false);
	}

	public void StopGpMusic()
	{
		gamePlay.Stop();
	}
	
	public void PlayGpMusic()
	{
		gamePlay.Play();
	}

	public void playButtonSounds()
	{
		audioSource.PlayOneShot(btnClick);
	}

	public void playPopUpSounds()
	{
		audioSource.PlayOneShot(popUp);
	}

	public void FailSound()
	{
		audioSource.PlayOneShot(fail);
	}

	public void SuccessSounds()
	{
		audioSource.PlayOneShot(success);
	}

	
	/// <summary>
	/// Turns on the first StarCount stars for counts 1 to 3; any other count turns none on, and
	/// stars already on are never turned off.
	/// </summary>
	public void ShowStars()
	{
		if(Constants.StarCount == 1)
		{
			Stars[0].SetActive(true);
			Debug.Log("1 Star");
		}
		if(Constants.StarCount == 2)
		{
			Stars[0].SetActive(true);
			Stars[1].SetActive(true);
			Debug.Log("2 Stars");
		}
		if(Constants.StarCount == 3)
		{
			Stars[0].SetActive(true);
			Stars[1].SetActive(true);
			Stars[2].SetActive(true);
			Debug.Log("3 Stars");
		}
	}

	public void CoinsPaid()
	{
        TotalCash.text = PlayerPrefs.GetInt(Constants.Cash).ToString();
    }

	public void levelCompleteFunction()
	{
		ShowStars();
		CoinsPaid();
		Constants.isLevelCompleted = true;
		// LevelCompleteCounter feeds the rate-us check below.
		Constants.LevelCompleteCounter++;
		// Keeps the best star count per level under "Stars" plus the level number, such as Stars3;
		// a lower count later leaves it unchanged.
		if(Constants.StarCount > PlayerPrefs.GetInt("Stars" + Constants.LevelNumber))
		{	
		   PlayerPrefs.SetInt("Stars" + Constants.LevelNumber, Constants.StarCount);	
		}
		StopGpMusic();	
		SuccessSounds();
		successPopUp.SetActive(true);
		// Unlocks the next level only when the one just finished is the highest unlocked: with 4
		// unlocked, finishing level 4 saves 5, and finishing level 2 changes nothing.
		if(Constants.LevelNumber == PlayerPrefs.GetInt(Constants.PlayerPrefsLevelsUnLocked))
		{
			Debug.Log(PlayerPrefs.GetInt(Constants.PlayerPrefsLevelsUnLocked));	
			PlayerPrefs.SetInt(Constants.PlayerPrefsLevelsUnLocked, PlayerPrefs.GetInt(Constants.PlayerPrefsLevelsUnLocked) + 1);
					Debug.Log(" Next UnLocked Level " + PlayerPrefs.GetInt(Constants.PlayerPrefsLevelsUnLocked));
			PlayerPrefs.Save();	
		}
		StartCoroutine(WaitToZeroTimeScale());

		Debug.Log("LevelCompleteCounter " + Constants.LevelCompleteCounter);
		Debug.Log("RateUsPlayerPref  " + PlayerPrefs.GetInt(Constants.RateUsPref));
		Debug.Log ("Modulae " + Constants.LevelCompleteCounter % 2);

		// Asks for a rating on every second completion (counter 2, 4, 6 and so on) while
		// RateUsPref is still 0.
		if(Constants.LevelCompleteCounter % 2 == 0 && PlayerPrefs.GetInt(Constants.RateUsPref) == 0)
		{
			RateUs();
		}

	if(Application.platform == RuntimePlatform.Android  && PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			ConsoliAds.Instance.ShowInterstitial(1);
		}
	}
	
	public void levelFailFunction()
	{
		Constants.isLevelFailed = true;
		Debug.Log("Level Fail");
		FailSound();
		StopGpMusic();
		failPopUp.SetActive(true );
		StartCoroutine(WaitToZeroTimeScale());
	if(Application.platform == RuntimePlatform.Android  && PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			ConsoliAds.Instance.ShowInterstitial(1);
		}
	}
	
	/// <summary>
	/// Set at each start of WaitToZeroTimeScale and cleared by RunTime; a wait reads it only when
	/// the wait ends.
	/// </summary>
	bool stopTime;

	/// <summary>
	/// WaitForSeconds counts scaled time, so the wait only advances while time is running.
	/// </summary>
	IEnumerator WaitToZeroTimeScale() 
	{
		stopTime = true;
		yield return new WaitForSeconds(waitToTimeScaleZero);
		if(stopTime)
		{
			Time.timeScale =0;
		}
	} 

	// The player's choice on a popup sets time running again, so its Invoke fires, and a wait
	// still pending no longer stops it.
	void RunTime()
	{
		stopTime = false;
		Time.timeScale = 1;
	}

	public void UnLockAllDelay(string skuID)
	{
		playButtonSounds();
		IAPPlugin.BuyProduct(skuID);
	}

	public void LoadLevel(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}

	/// <summary>
	/// The brush radius becomes 25 only when pref unlockPref is 1; DecreaseRadius sets it back to 20
	/// under the same condition.
	/// </summary>
	public void IncreaseRadius(string unlockPref)
    {
		if(PlayerPrefs.GetInt(unlockPref,0) == 1)
		{
           PaintManager.Instance.radius = 25;
		}
	}

	public void DecreaseRadius(string unlockPref)
    {
		if(PlayerPrefs.GetInt(unlockPref,0) == 1)
		{
             PaintManager.Instance.radius = 20;
		}
	}

	/// <summary>
	/// Doubles game speed only when unlockPref is 1; TimeScaleDecrease sets it back to 1 under the
	/// same condition.
	/// </summary>
	public void TimeScaleIncrease(string unlockPref)
	{
       if(PlayerPrefs.GetInt(unlockPref,0) == 1)
	   {
         Time.timeScale = 2;
	   }
	}

	public void TimeScaleDecrease(string unlockPref)
	{
	   if(PlayerPrefs.GetInt(unlockPref,0) == 1)
	   {
		 Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Clears the flags UnLockCallBack routes on, so the next video counts as a plain item unlock
	/// until a booster or game-done flag is set again.
	/// </summary>
	public void ResetAllBools()
	{
		Constants.isUsingBooster = false;
		Constants.isGameDone = false;
		Constants.BoosterMud = false;
		Constants.BoosterAeloVera = false;
		Constants.BoosterSteam = false;
	}

	public void RemoveAdsFunction(string SKU)
	{
		GameAnalytics.NewDesignEvent ("UI_Navigation : Main_Menu_Screen : RemoveAds_BtnClick");
		IAPPlugin.BuyProduct(SKU);
	}

	/// <summary>
	/// Opens theme selection and clears Constants.isEnd only when it is set; otherwise does
	/// nothing.
	/// </summary>
	public void OnThemeSelection()
	{
		if(Constants.isEnd)
		{
		  SceneManager.LoadScene("ThemeSelection");
		  Constants.isEnd = false;
		}
	}
}
