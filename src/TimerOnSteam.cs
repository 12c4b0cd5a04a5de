using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;
/// <summary>
/// Steam progress that fills only while the button is held. It adds 0.001 per step, so 1000 steps
/// reach full. Each step waits at least 0.01 s and one frame. temp is never reset, so progress
/// carries over between holds.
/// </summary>
public class TimerOnSteam : MonoBehaviour
{
    public GameObject ProgressBar;
    public GameObject NextButton;
    public Text ProgressPercentage;
    float temp;
	void Start ()
    {
		
	}	
	void Update ()
    {
		
	}
    public void StartMyAction()
    {
        if (temp < 1)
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
            temp += .001f;
            ProgressBar.GetComponent<Image>().fillAmount = temp;
            // For example, a temp of 0.456 shows "46%".
            ProgressPercentage.text = Mathf.Round(temp * 100) + "%";
            if (temp >= 1)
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
