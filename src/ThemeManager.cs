/*
 * Runs the theme picker as a book of pages turned in a cycle, with themes that a rewarded video ad
 * can unlock. counter tracks the page on show, with -1 standing for the last page, page 3, after a
 * full turn. UnLockTheme reads PlayerPrefs under the page's name to decide whether Select is
 * offered. A rewarded video completed through ConsoliAds calls UnLockCallBack, which saves the
 * unlock and refreshes the button. SelectTheme stores the chosen index in Constants and loads the
 * next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;
public class ThemeManager : MonoBehaviour
{
    public GameObject[] Pages;
    public GameObject[] RewardedVideoBtns;
    public GameObject[] TurnPages;
    public GameObject TurnPage;
    public AudioSource audiosource;
    public AudioClip pageTrunSound;
    public string NextScene;
    public string PreviousScene;
    public GameObject PageHint;
    public GameObject RewaredVideoAvailablePanel;
    public GameObject NoRewaredVideoAvailablePanel;
    public GameObject SelectButton;
    
    /// <summary>
    /// The item to unlock, set by GameObjectToUnLock. The rewarded methods use its name, so it must
    /// be set before they run.
    /// </summary>
    GameObject gameObj;
    
    /// <summary>
    /// Starts at -1 so the first NextPage call, from Start, shows page 0.
    /// </summary>
    int counter = -1;

    void Awake()
    {
        // Preloads rewarded placement 2, only on Android and only when the ConsoliAds instance
        // exists.
        if (Application.platform == RuntimePlatform.Android && ConsoliAds.Instance)
        {
            ConsoliAds.Instance.LoadRewarded(2);
        }
    }
    void Update()
    {
    }
    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps an inactive or destroyed
        // picker from receiving completion events.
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
                GameAnalytics.NewDesignEvent("RewardedVideo : No_Rewarded_Video_Available_Panel : For " + gameObj.name);
                NoRewaredVideoAvailablePanel.SetActive(true);
            }
        }
        // In the macOS editor the ad step is skipped and the unlock happens at once.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            UnLockCallBack();
        }
    }
    public void RewaredVideo()
    {
        ConsoliAds.Instance.ShowRewardedVideo(2);
        GameAnalytics.NewDesignEvent("RewardedVideo : Rewared_Video_Has_Been_Showed : For" + gameObj.name);
        // Loads the next rewarded video right after showing one.
        ConsoliAds.Instance.LoadRewarded(2);
    }
    public void UnLockCallBack()
    {
        // The unlock is stored under the object's name with value 1. UnLockTheme sees it only when
        // that name equals the current page's name.
        Constants.ActivityPrefs = gameObj.name;        
        RewaredVideoAvailablePanel.SetActive(false);
        GameAnalytics.NewDesignEvent("RewardedVideo : Rewared_Video_Successful_And_UnLocked_Item_Is  :" + gameObj.name);
        PlayerPrefs.SetInt(Constants.ActivityPrefs, 1);
        UnLockTheme();
    }
    public void GameObjectToUnLock(GameObject obj)
    {
        gameObj = obj;
    }
    void Start()
    {               
        GameAnalytics.NewDesignEvent("UI_Navigation : Theme_Selection_Screen : Screen_Opened");
        if (!PlayerPrefs.HasKey(Constants.PageHint))
        {
            PlayerPrefs.SetInt(Constants.PageHint,0);
        }                   
        NextPage();
    }
    public void Next()
    {
        // The events below still fire, because LoadScene finishes on the next frame.
        // Pages[FacePaintTheme] needs FacePaintTheme to be set, as SelectTheme does before calling
        // Next.
        SceneManager.LoadScene(NextScene);        
        GameAnalytics.NewDesignEvent("UI_Navigation : Theme_Selection_Screen : Next_BtnClick");
        GameAnalytics.NewDesignEvent("UI_Navigation : Theme_Selection_Screen : Screen_Closed");
        GameAnalytics.NewDesignEvent("UI_Navigation : Theme_Selection_Screen : Theme_Selected (" + Pages[Constants.FacePaintTheme].name + ")");
    }
    public void Back()
    {
        SceneManager.LoadScene(PreviousScene);        
        GameAnalytics.NewDesignEvent("UI_Navigation : Theme_Selection_Screen : Back_BtnClick");
        GameAnalytics.NewDesignEvent("UI_Navigation : Theme_Selection_Screen : Screen_Closed");
    }
    public void UnLockTheme()
    {
        // A counter of -1 means page 3 is showing, so that case checks Pages[3].
        if(counter!=-1)
        {
            if (PlayerPrefs.GetInt(Pages[counter].name, 0) == 1)
            {
                // Hides the first child of the page's video button once the page is unlocked.
                RewardedVideoBtns[counter].transform.GetChild(0).gameObject.SetActive(false);
                SelectButton.SetActive(true);
            }
            else
            {
                SelectButton.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt(Pages[3].name, 0) == 1)
        {
            RewardedVideoBtns[3].transform.GetChild(0).gameObject.SetActive(false);            
            SelectButton.SetActive(true);
        }
        else
        {
            SelectButton.SetActive(false);
        }        
    }    
    public void NextPage()
    {
        // Trace: -1 becomes 0, then 1, 2 and 3. After page 3 is shown, the check below sets
        // counter to -1, so the next turn gives 0. The arrays need at least four entries.
        counter += 1;
        for (int i = 0; i < Pages.Length; i++)
        {
            if (i == counter)
            {
                Pages[counter].SetActive(true);
                RewardedVideoBtns[counter].SetActive(true);                
                NextPageTurn();                
                audiosource.PlayOneShot(pageTrunSound);
                UnLockTheme();
            }
            else
            {
                Pages[i].SetActive(false);
                RewardedVideoBtns[i].SetActive(false);
                // Every page that is not current also turns on the current page's turn overlay.
                TurnPages[counter].SetActive(true);
            }            
        }
        if (counter == 3)
        {
            counter = -1;
        }
    }
    public void NextPageTurn()
    {
        // Rewinds and replays the page's TweenScale so the turn animates each time.
        TurnPages[counter].SetActive(true);
        TurnPages[counter].GetComponent<TweenScale>().ResetToBeginning();
        TurnPages[counter].GetComponent<TweenScale>().PlayForward();
    }
    public void HideHint()
    {
        PlayerPrefs.SetInt(Constants.PageHint, 1);
        if (PlayerPrefs.GetInt(Constants.PageHint)== 1)
        {
            PageHint.SetActive(false);
        }
    }
    public void SelectTheme()
    {
        // Choosing a theme counts as having seen the hint, so the hint is saved as 1 and hidden.
        PlayerPrefs.SetInt(Constants.PageHint, 1);
        if (PlayerPrefs.GetInt(Constants.PageHint) == 1)
        {
            PageHint.SetActive(false);
        }
        // Maps counter back to the page on show, so -1 becomes 3.
        if(counter!=-1)
        {
            Constants.FacePaintTheme = counter;
        }
        else
        {
            Constants.FacePaintTheme = 3;
        }
        Next();
    }
}
