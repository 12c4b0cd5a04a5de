/*
 * Runs the character selection screen: picking a character stores its name and loads the next
 * scene, and a locked character can be unlocked by watching a rewarded video. The item to unlock
 * is handed in through GameObjectToUnLock before the video button is used. The ad network's
 * completion event then calls UnLockCallBack, which saves the unlock under the item's name and
 * hides the item's first child. Back and Next load scene names set in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class CharacterManager : MonoBehaviour
{
    public string NextScene;
    public string PreviousScene;
    public GameObject RewaredVideoAvailablePanel;
    public GameObject NoRewaredVideoAvailablePanel;
    GameObject gameObj;

    private void Awake()
    {
        // Requests a rewarded ad for placement 2 early, so one may be ready by the time a locked
        // character is tapped.
        if (Application.platform == RuntimePlatform.Android && ConsoliAds.Instance)
        {
            ConsoliAds.Instance.LoadRewarded(2);
        }
    }
    void OnEnable()
    {
        // Subscribed only while enabled, so a completion that fires after this object is disabled
        // or destroyed does not reach UnLockCallBack.
        ConsoliAds.onRewardedVideoAdCompletedEvent += UnLockCallBack;
    }

    void OnDisable()
    {

        ConsoliAds.onRewardedVideoAdCompletedEvent -= UnLockCallBack;
    }

    public void RewardedVideoBtnPressedAndCheckAvailibility()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (ConsoliAds.Instance.IsRewardedVideoAvailable(2))
            {
                GameAnalytics.NewDesignEvent("RewardedVideo : Rewarded_Video_Available_Panel : For" + gameObj.name);
                RewaredVideoAvailablePanel.SetActive(true);
            }
            else
            {
                NoRewaredVideoAvailablePanel.SetActive(true);
                GameAnalytics.NewDesignEvent("RewardedVideo : No_Rewarded_Video_Available_Panel : For " + gameObj.name);

            }
        }
        // In the macOS editor the ad step is skipped and the item unlocks at once.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            UnLockCallBack();
        }
    }

    public void RewaredVideo()
    {
        ConsoliAds.Instance.ShowRewardedVideo(2);
        GameAnalytics.NewDesignEvent("RewardedVideo : Rewared_Video_Has_Been_Showed : For" + gameObj.name);
        // Asks for the next rewarded ad right after showing one, so that another unlock can
        // follow.
        ConsoliAds.Instance.LoadRewarded(2);
    }

    public void UnLockCallBack()
    {
        Constants.ActivityPrefs = gameObj.name;
        RewaredVideoAvailablePanel.SetActive(false);
        GameAnalytics.NewDesignEvent("RewardedVideo : Rewared_Video_Successful_And_UnLocked_Item_Is  :" + gameObj.name);
        // A value of 1 under the item's name is what UnLockCharacter checks, so the unlock
        // outlives the session.
        PlayerPrefs.SetInt(Constants.ActivityPrefs, 1);
        UnLockCharacter();
    }

   
    public void GameObjectToUnLock(GameObject obj)
    {
        gameObj = obj;
    }

	// Use this for initialization
	void Start ()
    {
        GameAnalytics.NewDesignEvent("UI_Navigation : Character_Selection_Screen : Screen_Opened");
	}
	public void CharacterSelect(GameObject character)
    {
        Constants.FacePaintCharacter = character.name;
        Next();

    }
	
    public void Next()
    {
        SceneManager.LoadScene(NextScene);
        GameAnalytics.NewDesignEvent("UI_Navigation : Character_Selection_Screen : Next_BtnClick");
        GameAnalytics.NewDesignEvent("UI_Navigation : Character_Selection_Screen : Screen_Closed");
        GameAnalytics.NewDesignEvent("UI_Navigation : Character_Selection_Screen : Character_Selected (" + Constants.FacePaintCharacter + ")");
    }
    public void Back()
    {
        SceneManager.LoadScene(PreviousScene);
        GameAnalytics.NewDesignEvent("UI_Navigation : Character_Selection_Screen : Back_BtnClick");
        GameAnalytics.NewDesignEvent("UI_Navigation : Character_Selection_Screen : Screen_Closed");

    }
    void Update ()
    {
        
    }

    public void UnLockCharacter()
    {
        // GameObject.Find returns only active objects, so the item must be active and uniquely
        // named for its first child to be hidden.
        if (PlayerPrefs.GetInt(gameObj.name, 0) == 1)
            GameObject.Find(gameObj.name).transform.GetChild(0).gameObject.SetActive(false);
    }
}
