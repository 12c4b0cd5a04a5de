/*
 * Runs the spa screen's tool carousel. NextSelectedTool and BackSelectedTool move counter and
 * SPAManager.toolNo together, show one brush from toolsBrush, recolour the progress dots and let
 * OnBooster offer a booster button for tools 6, 9 and 15. The Booster methods set flags in
 * Constants. After a rewarded video, UIHelper.UnLockCallBack reads those flags and calls
 * UnLockCallBack here, which swaps the brush sprite, saves the unlock in PlayerPrefs and hides the
 * unlocked object. The tool sprite, the eyes and the hint share arrayIndex, so the int overload of
 * OnSelectChangeToolSprite must run before the sprite overload and before ShowHint.
 */
using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.UI;

public class ToolManager : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Start, so other scripts can reach this component through it only after Start has
	/// run.
	/// </summary>
	public static ToolManager Instance;
	public GameObject[] toolsBrush;
	/// <summary>
	/// Index of the visible brush, from 0 to toolsBrush.Length - 1; each move changes it and
	/// SPAManager.toolNo by one together.
	/// </summary>
	int counter;
	public GameObject[] arrayOfTools;
	/// <summary>
	/// Set by OnSelectChangeToolSprite(int); picks both the entry of arrayOfTools that gets a new
	/// sprite and the entry of Hints that ShowHint shows.
	/// </summary>
	public int arrayIndex;

	public GameObject EyesAnimation;
	public Sprite[] Hints;
	public GameObject Hint;

	public GameObject ToolsPanel;
	public GameObject[] ToolsBarDots;
	public GameObject NextBtn;

	public Sprite[] Boosters;
	public Sprite[] BoostersOriginal;
	public GameObject[] BoostersBtns;
	public ParticleSystem Particles;
	public AudioSource audioSource;
	public AudioClip sparkleSound;

	void Start()
	{
		Instance = this;
	}

	void Update () 
	{
	}

	public void NextSelectedTool()
	{
		
		// Moves only while a next brush exists; with 17 brushes, counter stops at 16 and further
		// presses do nothing.
		if(counter < toolsBrush.Length -1)
		{
			// Replays the panel's slide-in tween from its start on every change of tool.
			ToolsPanel.GetComponent<TweenPosition>().ResetToBeginning();
			ToolsPanel.GetComponent<TweenPosition>().PlayForward();

            // The old brush is switched off before counter moves, and the brush at the new counter
            // is switched on after it.
            toolsBrush[counter].SetActive(false);
	        counter++;
            SPAManager.toolNo++;

			GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Selected " + toolsBrush[SPAManager.toolNo].name);

			toolsBrush[counter].SetActive(true);
			// Every change of tool puts the cucumber and blackhead states back: their objects and
			// buttons off, their tools on.
			SPAManager.instance.CucumberOnOff(false);
			SPAManager.instance.CucumberBtnOnOff(false);
			SPAManager.instance.CucumberToolOnOff(true);

			SPAManager.instance.BlackHeadBtnOnOff(false);
			SPAManager.instance.BlackHeadToolOnOff(true);

			// Only the dot whose index equals the new toolNo turns green; with toolNo 3, dots 0 to
			// 2 and 4 onward turn white.
			for(int p = 0; p < ToolsBarDots.Length;p++)
			{
				if(p == SPAManager.toolNo)
				{
					ToolsBarDots[p].GetComponent<Image>().color = Color.green;
				}
				else
				{
					ToolsBarDots[p].GetComponent<Image>().color = Color.white;
				}
			}

			OnBooster();
		}
	}
	
    public void BackSelectedTool()
	{
		// Mirror of NextSelectedTool, stepping down and stopping at counter 0.
		if(counter > 0)
		{
			ToolsPanel.GetComponent<TweenPosition>().ResetToBeginning();
			ToolsPanel.GetComponent<TweenPosition>().PlayForward();

			toolsBrush[counter].SetActive(false);
			counter--;
			SPAManager.toolNo--;

			GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Selected " + toolsBrush[SPAManager.toolNo].name);

			toolsBrush[counter].SetActive(true);
			SPAManager.instance.CucumberOnOff(false);
			SPAManager.instance.CucumberBtnOnOff(false);
			SPAManager.instance.CucumberToolOnOff(true);

			SPAManager.instance.BlackHeadBtnOnOff(false);
			SPAManager.instance.BlackHeadToolOnOff(true);
			for(int p = 0; p < ToolsBarDots.Length;p++)
			{
				if(p == SPAManager.toolNo)
				{
					ToolsBarDots[p].GetComponent<Image>().color = Color.green;
				}
				else
				{
					ToolsBarDots[p].GetComponent<Image>().color = Color.white;
				}
			}

			OnBooster();
		}
	}

	/// <summary>
	/// Works only on Android and only while rewarded slot 2 has a video ready; otherwise it leaves
	/// the buttons as they are. Tool 6 maps to button 0, pref BoosterMaskAeloVera and sprite index
	/// 0; tool 9 to button 1, BoosterMaskMud and index 1; tool 15 to button 2, BoosterSteam and
	/// index 2. Any other tool hides all three buttons.
	/// </summary>
	public void OnBooster()
	{
		if(Application.platform == RuntimePlatform.Android && ConsoliAds.Instance.IsRewardedVideoAvailable(2))
		{
			switch (SPAManager.toolNo)
			{
			case 6:

				Debug.Log("1");
				BoostersBtns[0].GetComponent<TweenPosition>().ResetToBeginning();
				BoostersBtns[0].GetComponent<TweenPosition>().PlayForward();

				// A booster still locked (pref 0) gets its button, and its brush image goes back
				// to the BoostersOriginal sprite; an unlocked one keeps the sprite OnEnable set.
				if(PlayerPrefs.GetInt("BoosterMaskAeloVera",0) == 0)
				{
					BoostersBtns[0].SetActive(true);
					toolsBrush[6].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = BoostersOriginal[0];
				}

				BoostersBtns[1].SetActive(false);
				BoostersBtns[2].SetActive(false);
				break;
			case 9:

				Debug.Log("2");
				BoostersBtns[1].GetComponent<TweenPosition>().ResetToBeginning();
				BoostersBtns[1].GetComponent<TweenPosition>().PlayForward();

				if(PlayerPrefs.GetInt("BoosterMaskMud",0) == 0)
				{
					BoostersBtns[1].SetActive(true);
					toolsBrush[9].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = BoostersOriginal[1];
				}

				BoostersBtns[0].SetActive(false);
				BoostersBtns[2].SetActive(false);
				break;

			case 15:

				Debug.Log("3");
					BoostersBtns[2].GetComponent<TweenPosition>().ResetToBeginning();
					BoostersBtns[2].GetComponent<TweenPosition>().PlayForward();

				if(PlayerPrefs.GetInt("BoosterSteam",0) == 0)
				{
					BoostersBtns[2].SetActive(true);
					// The brush of tool 15 keeps its image on child 0, while the brushes of tools
					// 6 and 9 use child 1.
					toolsBrush[15].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = BoostersOriginal[2];
				}

				BoostersBtns[1].SetActive(false);
				BoostersBtns[0].SetActive(false);
				break;

			default:

				BoostersBtns[0].SetActive(false);
				BoostersBtns[1].SetActive(false);
				BoostersBtns[2].SetActive(false);
				break;
			}

			// Clears any booster chosen before, so UIHelper.UnLockCallBack no longer routes a
			// later video to this class.
			Constants.isUsingBooster = false;
            Constants.BoosterMud = false;
            Constants.BoosterAeloVera = false;
            Constants.BoosterSteam = false;
		}
	}

	public void OnSelectChangeToolSprite(int index)
	{
		arrayIndex = index;
	}

	/// <summary>
	/// Needs the int overload to have set arrayIndex first; SetNativeSize then resizes the Image to
	/// the new sprite.
	/// </summary>
	public void OnSelectChangeToolSprite(Sprite sp)
	{
		arrayOfTools[arrayIndex].GetComponent<Image>().sprite = sp;
		arrayOfTools[arrayIndex].GetComponent<Image>().SetNativeSize();	
	}

	public void ParticleOn(GameObject particle)
	{
		particle.SetActive(true);
	}

	public void ParticleOff(GameObject particle)
	{
		particle.SetActive(false);
	}

	public void OnSelectToolCloseEyes()
	{
		EyesAnimation.GetComponent<SpriteAnimation>().enabled = false;
		// Freezes the eyes on frame 29, so frames needs at least 30 entries.
		EyesAnimation.GetComponent<SpriteRenderer>().sprite = EyesAnimation.GetComponent<SpriteAnimation>().frames[29];
		ShowHint();
	}
	
	public void OnDeselectToolPlayEyesAnimation()
	{
		EyesAnimation.GetComponent<SpriteAnimation>().enabled = true;
		HideHint();
	}

	void ShowHint()
	{
		// Playing forward, resetting and playing forward again restarts the scale-in from its
		// start, even after HideHint reversed it.
		Hint.GetComponent<TweenScale>().PlayForward();
		Hint.GetComponent<TweenScale>().ResetToBeginning();
		Hint.GetComponent<TweenScale>().PlayForward();
		// Hints needs an entry for every index passed to OnSelectChangeToolSprite(int).
		Hint.GetComponent<Image>().sprite = Hints[arrayIndex];
	}

	void HideHint()
	{
		Hint.GetComponent<TweenScale>().PlayReverse();
	}

	/// <summary>
	/// These set the flags UIHelper.UnLockCallBack checks. With isUsingBooster set and isGameDone
	/// clear, a finished video comes to UnLockCallBack here, and the named flag picks the brush to
	/// unlock.
	/// </summary>
	public void BoosterInUse()
	{
		Constants.isUsingBooster = true;
	}

	public void BoosterSteam()
    {
		Constants.isUsingBooster = true;
		Constants.BoosterSteam = true;
	}

    public void BoosterMud()
    {
		Constants.isUsingBooster = true;
		Constants.BoosterMud = true;
	}

    public void BoosterAeloVera()
    {
		Constants.isUsingBooster = true;
		Constants.BoosterAeloVera = true;
	}

	void OnEnable()
	{
		// On every enable, reapplies the unlocked sprite of each booster whose pref is 1.
		if(PlayerPrefs.GetInt("BoosterMaskAeloVera",0) == 1)
		{
			toolsBrush[6].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Boosters[0];
		}

		if(PlayerPrefs.GetInt("BoosterSteam",0) == 1)
		{
				toolsBrush[15].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = Boosters[2];
		}

		if(PlayerPrefs.GetInt("BoosterMaskMud",0) == 1)
		{
			toolsBrush[9].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Boosters[1];
		}
	}

	public void UnLockCallBack()
	{
		// Each flag that is set plays the sparkle sound and particles and swaps in its unlocked
		// sprite from Boosters.
		if(Constants.BoosterMud)
		{
			Debug.Log("Mud Booster True");
			audioSource.PlayOneShot(sparkleSound);
			Particles.Play();
			toolsBrush[9].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Boosters[1];
		}

		if(Constants.BoosterSteam)
		{
			Debug.Log("Steam Booster True");
			audioSource.PlayOneShot(sparkleSound);
			Particles.Play();
				toolsBrush[15].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = Boosters[2];
		}

		if(Constants.BoosterAeloVera)
		{
			Debug.Log("AeloVera Booster True");
			audioSource.PlayOneShot(sparkleSound);
			Particles.Play();
			toolsBrush[6].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Boosters[0];
		}
		
		// Needs GameObjectToUnLock to have run. The unlock is saved under that object's name,
		// while OnEnable and OnBooster read BoosterMaskAeloVera, BoosterMaskMud and BoosterSteam,
		// so the sprite is restored on later enables only if the name is one of these.
		Constants.ActivityPrefs = gameObj.name;

		UIHelper.Instance.RewaredVideoAvailablePanel.SetActive(false);

		GameAnalytics.NewDesignEvent ("RewardedVideo : Rewared_Video_Successful_And_UnLocked_Item_Is  :" + gameObj.name);
		
		PlayerPrefs.SetInt(Constants.ActivityPrefs,1);
		
		// UnLockItem finds the pref just written as 1 and hides the object; ResetAllBools then
		// clears the flags for the next video.
		UnLockItem();
		UIHelper.Instance.ResetAllBools();
	}

     /// <summary>
     /// Set by GameObjectToUnLock and read by UnLockCallBack and UnLockItem; null until
     /// GameObjectToUnLock is called.
     /// </summary>
     GameObject gameObj;

	public void GameObjectToUnLock(GameObject obj)
    {
        gameObj = obj;
    }

    public void UnLockItem()
	{
        if (PlayerPrefs.GetInt(gameObj.name, 0) == 1)
        {
            gameObj.SetActive(false);
        }
    }
}
