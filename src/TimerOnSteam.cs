using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;
/// <summary>
/// Steam progress that fills only while the button is held. It adds 0.001 per step, so 1000 steps
/// reach full. Each step waits at least 0.01 s and one frame. progress is never reset, so it
/// carries over between holds.
/// </summary>
public class TimerOnSteam : MonoBehaviour
{
    public GameObject ProgressBar;
    public GameObject NextButton;
    public Text ProgressPercentage;
    float progress;
	void Start ()
    {
		
	}	
	void Update ()
    {
		
	}
    public void StartMyAction()
    {
        if (progress < 1)
        {
            FillBar();
        }
    }
    public void EndMyAction()
    {
        CancelInvoke("FillBar");
    }
    void FillBar()
    {
        // Cancelling first keeps repeated StartMyAction calls from running two Invoke chains and
        // filling at double speed.
        CancelInvoke("FillBar");
            progress += .001f;
            ProgressBar.GetComponent<Image>().fillAmount = progress;
            // For example, a progress of 0.456 shows "46%".
            ProgressPercentage.text = Mathf.Round(progress * 100) + "%";
            if (progress >= 1)
            {
                GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Completed : (Steam)");
                NextButton.SetActive(true);
            }
        else
        {
            Invoke("FillBar", .01f);
        }
    }
    void UnFillBar()
    {        
    }
}
