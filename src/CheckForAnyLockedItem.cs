/*
 * Looks through a list of items for one that is still locked and, if it finds one, offers it in a
 * panel where a rewarded video can unlock it. When every item is unlocked, it moves on to the exit
 * panel on the main menu, or to the pause-home step elsewhere. Unlocks are stored in PlayerPrefs
 * under each item's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class CheckForAnyLockedItem : MonoBehaviour
{
    public static CheckForAnyLockedItem Instance;
    public GameObject[] items;
    public GameObject UnlockAndPlaymorePanel;
    public GameObject RewaredVideoAvailablePanel,NoRewaredVideoAvailablePanel;
    public bool MainMenu;
    GameObject gameObj;
    int i = 0;
	// Use this for initialization
	void Start ()
    {
        Instance = this;
        if (Application.platform == RuntimePlatform.Android && ConsoliAds.Instance)
        {
            ConsoliAds.Instance.LoadRewarded(2);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}


    void OnEnable()
    {
        if (MainMenu)
        {
            // Only the main-menu instance listens for completed rewarded videos, so in other
            // scenes a finished video does not run UnLockCallBack here.
            ConsoliAds.onRewardedVideoAdCompletedEvent += UnLockCallBack;
        }
    }

    void OnDisable()
    {
        if (MainMenu)
        {
            ConsoliAds.onRewardedVideoAdCompletedEvent -= UnLockCallBack;

        }
    }

    public void RewardedVideoBtnPressedAndCheckAvailibility()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Unlike character selection, an available video plays straight away with no
            // confirmation panel.
            if (ConsoliAds.Instance.IsRewardedVideoAvailable(2))
            {
                RewaredVideo();
            }
            else
            {
                GameAnalytics.NewDesignEvent("RewardedVideo : No_Rewarded_Video_Available_Panel : For " + gameObj.name);
                NoRewaredVideoAvailablePanel.SetActive(true);

            }
        }
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            UnLockCallBack();
        }
    }

    public void RewaredVideo()
    {
        ConsoliAds.Instance.ShowRewardedVideo(2);
        ConsoliAds.Instance.LoadRewarded(2);

    }

    public void UnLockCallBack()
    {
        Constants.ActivityPrefs = gameObj.name;
        UnlockAndPlaymorePanel.SetActive(false);
        RewaredVideoAvailablePanel.SetActive(false);
        GameAnalytics.NewDesignEvent("RewardedVideo : Rewared_Video_Successful_And_UnLocked_Item_Is  :" + gameObj.name);
        PlayerPrefs.SetInt(Constants.ActivityPrefs, 1);
        // After the unlock is saved, the theme selection scene is loaded.
        SceneManager.LoadScene("ThemeSelection");
    }
    public void GameObjectToUnLock(GameObject obj)
    {
        gameObj = obj;
    }
    public void AnyLockedItem()
    {
        // Uses the field i so that its value after the loop tells whether a locked item was found.
        // Example: with three items and item 1 locked, the loop stops at i = 1; with all three
        // unlocked it leaves i = 3, equal to Length.
        for(i = 0;i < items.Length; i++)
        {
            if (PlayerPrefs.GetInt(items[i].name, 0) == 0)
            {
                UnlockAndPlaymorePanel.SetActive(true);
                // Only the first locked item in array order is shown.
                items[i].SetActive(true);
                break;
            }
        }

        // An empty items array also counts as all unlocked, since i stays at 0, which equals
        // Length.
        if (i == items.Length)
        {
            UnlockAndPlaymorePanel.SetActive(false);
            if (MainMenu)
            {

                if (Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("RemoveAds") == 0)
                {
                    ConsoliAds.Instance.ShowInterstitial(0);
                }

                MainMenuManager.Instance.ExitPanel.SetActive(true);
            }
            else
            {
                Constants.isGameDone = false;
                 UIHelper.Instance.PauseHomeDelay();
              
            }
          
        }


    }
}
