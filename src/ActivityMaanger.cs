/*
 * Steps the player through the spa, make-up, dress-up and photo stages of one scene, one stage at
 * a time. NextActivity and PreviousActivity move a counter, and ActivityOn then applies the new
 * stage. It switches the other three groups off, switches on the new stage's group, replays the
 * slide-in tween on element 1 of that group, logs analytics and may show an interstitial. Stepping
 * back past the first stage leaves for the character selection scene. Element 1 of every group
 * must carry a TweenPosition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class ActivityMaanger : MonoBehaviour
{
    public GameObject NextBtn;
    public GameObject[] SPA, MAKEUP, DRESSUP,SHOOT;

    public int NoOfActivities = 4;
    /// <summary>
    /// Current stage: 0 means leaving for character selection, and 1 to 4 are spa, make-up,
    /// dress-up and photo. It starts at 1 without ActivityOn being called, so whatever is active in
    /// the scene at load stands for the spa stage.
    /// </summary>
    int counter=1;

	// Use this for initialization
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void NextActivity()
    {
        // Caps the counter at NoOfActivities, so with the default 4, pressing Next on the photo
        // stage does nothing. Raising NoOfActivities above 4 lets the counter reach values the
        // switch has no case for, and then nothing on screen changes.
        if (counter < NoOfActivities)
        {
            counter++;
            ActivityOn();
        }
    }

    public void PreviousActivity()
    {
        // Example: on spa (1), Back gives 0 and ActivityOn loads character selection, so the
        // counter never goes below 0.
        if (counter > 0)
        {
           
            counter--;
            ActivityOn();
        }
    }

    void ActivityOn()
    {
      
        // Each stage case hides the other three groups before showing its own, so only one group
        // is active whichever direction the player came from.
        switch (counter)
        {
            
            case 0:
                SceneManager.LoadScene("CharacterSelection");
                // LoadScene only swaps the scene once the current frame ends, so this line still
                // runs and enables the AudioSource on the music object kept alive across loads.
                CheckBgMusic.instance.GetComponent<AudioSource>().enabled=true;
                break;

            //Activity SPA
            case 1:
                for (int i = 0; i < MAKEUP.Length; i++)
                {
                    MAKEUP[i].SetActive(false);
                }

                for (int i = 0; i < DRESSUP.Length; i++)
                {
                    DRESSUP[i].SetActive(false);
                }
                for (int i = 0; i < SHOOT.Length; i++)
                {
                    SHOOT[i].SetActive(false);
                }
                for (int i = 0; i < SPA.Length; i++)
                {
                    SPA[i].SetActive(true);

                    


                    if (i == 1)
                    {

                        // Case 1 is reached only by stepping back from make-up, because the
                        // counter starts at 1 without ActivityOn. That step loads the Loading
                        // scene, and the rest of this block still runs this frame before the
                        // switch happens.
                        SceneManager.LoadScene("Loading");

                        SPA[i].GetComponent<TweenPosition>().ResetToBeginning();
                        SPA[i].GetComponent<TweenPosition>().PlayForward();
                        if (CheckBgMusic.instance)
                        {
                            CheckBgMusic.instance.GetComponent<AudioSource>().enabled = true;

                        }
                    }

                }
                break;
            //Activity Make UP
            case 2:
                for (int i = 0; i < SPA.Length; i++)
                {
                    SPA[i].SetActive(false);
                }

                for (int i = 0; i < DRESSUP.Length; i++)
                {
                    DRESSUP[i].SetActive(false);
                }
                for (int i = 0; i < SHOOT.Length; i++)
                {
                    SHOOT[i].SetActive(false);
                }
                for (int i = 0; i < MAKEUP.Length; i++)
                {
                    MAKEUP[i].SetActive(true);
                    if (i == 1)
                    {
                        // Calls the paint manager's reset each time the make-up stage opens,
                        // whether it is reached from spa or by going back from dress-up.
                        PaintManager.Instance.ResetPaintable();
                        MAKEUP[i].GetComponent<TweenPosition>().ResetToBeginning();
                        MAKEUP[i].GetComponent<TweenPosition>().PlayForward();
                        GameAnalytics.NewDesignEvent("UI_Navigation : SPA_Screen : Screen_Closed");
                        GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : Screen_Opened");

                        // GetInt returns 0 for a missing key, so ads show until RemoveAds has been
                        // stored as non-zero; no other platform shows this interstitial.
                        if (Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("RemoveAds") == 0)
                        {
                            ConsoliAds.Instance.ShowInterstitial(1);
                        }
                    }
                }
                NextBtn.SetActive(true);
                break;

            //Activity Dress Up
            case 3:
                for (int i = 0; i < SPA.Length; i++)
                {
                    SPA[i].SetActive(false);
                }

                for (int i = 0; i < MAKEUP.Length; i++)
                {
                    MAKEUP[i].SetActive(false);
                }
                for (int i = 0; i < SHOOT.Length; i++)
                {
                    SHOOT[i].SetActive(false);
                }
                for (int i = 0; i < DRESSUP.Length; i++)
                {
                    DRESSUP[i].SetActive(true);
                    if (i == 1)
                    {
                        // Dress-up and photo both push the painted face onto the dress-up
                        // material, so it is current whichever way the player enters.
                        PaintManager.Instance.AssignDressUpdatedFaceToDressUpMat();
                        DRESSUP[i].GetComponent<TweenPosition>().ResetToBeginning();
                        DRESSUP[i].GetComponent<TweenPosition>().PlayForward();
                        GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : Screen_Closed");
                        GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : Screen_Opened");
                        if (Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("RemoveAds") == 0)
                        {
                            ConsoliAds.Instance.ShowInterstitial(1);
                        }
                    }
                }
                NextBtn.SetActive(true);
                break;

            //Activity Take Pic
            case 4:
                for (int i = 0; i < SPA.Length; i++)
                {
                    SPA[i].SetActive(false);
                }
                for (int i = 0; i < MAKEUP.Length; i++)
                {
                    MAKEUP[i].SetActive(false);
                }
                for (int i = 0; i < DRESSUP.Length; i++)
                {
                    DRESSUP[i].SetActive(false);
                }
                for (int i = 0; i < SHOOT.Length; i++)
                {
                    SHOOT[i].SetActive(true);
                    if (i == 1)
                    {
                        PaintManager.Instance.AssignDressUpdatedFaceToDressUpMat();
                        // Slides the photo group's element 1 in, as every other stage does.
                        SHOOT[i].GetComponent<TweenPosition>().ResetToBeginning();
                        SHOOT[i].GetComponent<TweenPosition>().PlayForward();
                        // The close event names dress-up because, with the default NoOfActivities,
                        // the photo stage is reached only by Next from dress-up.
                        GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : Screen_Closed");
                        GameAnalytics.NewDesignEvent("UI_Navigation : Shoot_Screen : Screen_Opened");
                        if (Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("RemoveAds") == 0)
                        {
                            ConsoliAds.Instance.ShowInterstitial(1);
                        }
                    }
                }
                // The photo stage is last, so Next is hidden; the make-up and dress-up stages
                // show it again.
                NextBtn.SetActive(false);
                break;
        }


    }

    



}
