/*
 * Holds the spa scene's shared state. The tool scripts read and write its static completion flags,
 * and its static instance gives them its UI objects. Its helpers show or hide the face items and
 * their tools and switch their colliders. Start resets every static flag and toolNo, and sets
 * instance.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class SPAManager : MonoBehaviour
{
    public static int toolNo = 0;
    public static SPAManager instance = null;
    public GameObject[] ToolsArray;
    public static bool isTowelOn;
    public GameObject NextBtn;
    public GameObject BackButton;
    public GameObject ToolBarProgress;
    public static bool isCucumbersOn;
    public static bool isBlackHeadRemoved;
    public static bool isDarkCircleRemoved;
    public static bool isPimplesRemoved;
    public static bool isEyebrowsRemoved;
    public GameObject[] Cucumber;
    public GameObject[] CucumberTool;
    public GameObject[] CucumberBtn;
    public GameObject BlackHead;
    public GameObject BlackHeadTool;
    public GameObject BlackHeadBtn;

    public BoxCollider TowelCollider;
    public BoxCollider BlackHeadCollider;
    public BoxCollider[] EyeBrowsCollider;
    public BoxCollider[] PimplesColliders;
    public BoxCollider[] CucumberColliders;
    public BoxCollider[] DarkCircleColliders;

    void Start ()
    {        
        // Statics keep their values across scene loads. Without this reset, a reopened scene would
        // start with activities already marked done.
        toolNo = 0;
        instance = this;
        isTowelOn = false;
        isCucumbersOn = false;
        isBlackHeadRemoved = false;
        isDarkCircleRemoved = false;
        isPimplesRemoved = false; 
        isEyebrowsRemoved = false;
    }	
	void Update ()
    {		
	}
    /// <summary>
    /// Sprite and collider are set opposite to each other: a visible blackhead cannot be hit, and a
    /// hidden one can.
    /// </summary>
    public void BlackHeadOnOff(bool isBlackHead)
    {
        BlackHead.GetComponent<SpriteRenderer>().enabled = isBlackHead;
        BlackHead.GetComponent<BoxCollider>().enabled = !isBlackHead;
    }
    public void BlackHeadToolOnOff(bool isBlackHead)
    {
        BlackHeadTool.SetActive(isBlackHead);
    }
    public void BlackHeadBtnOnOff(bool isBlackHead)
    {
        BlackHeadBtn.SetActive(isBlackHead);
    }
    /// <summary>
    /// Handles exactly entries 0 and 1, with the same sprite and collider inversion as
    /// BlackHeadOnOff.
    /// </summary>
    public void CucumberOnOff(bool isCucumber)
    {
        Cucumber[0].GetComponent<SpriteRenderer>().enabled = isCucumber;
        Cucumber[0].GetComponent<BoxCollider>().enabled = !isCucumber;
        Cucumber[1].GetComponent<SpriteRenderer>().enabled = isCucumber;
        Cucumber[1].GetComponent<BoxCollider>().enabled = !isCucumber;
    }
    public void CucumberToolOnOff(bool isCucumber)
    {
        CucumberTool[0].SetActive(isCucumber);        
        CucumberTool[1].SetActive(isCucumber);
    }
    public void CucumberBtnOnOff(bool isCucumber)
    {
        CucumberBtn[0].SetActive(isCucumber);
        CucumberBtn[1].SetActive(isCucumber);
    }
    public void TowelCol(bool isCollider)
    {
        TowelCollider.enabled = isCollider;
    }
    public void BlackHeadCol(bool isCollider)
    {
        BlackHeadCollider.enabled = isCollider;
    }
    /// <summary>
    /// The collider helpers set every entry of their array, so any length works, including none.
    /// </summary>
    public void CucumberCol(bool isCollider)
    {
        for (int i = 0; i < CucumberColliders.Length; i++)
        { 
            CucumberColliders[i].enabled = isCollider;
        }    
    }
    public void DrakCircleCol(bool isCollider)
    {
        for (int i = 0; i < DarkCircleColliders.Length; i++)
        {
            DarkCircleColliders[i].enabled = isCollider;
        }
    }
    public void PimpleCol(bool isCollider)
    {
        for (int i = 0; i < PimplesColliders.Length; i++)
        {
            PimplesColliders[i].enabled = isCollider;
        }
    }
    public void EyebrowCol(bool isCollider)
    {
        for (int i = 0; i < EyeBrowsCollider.Length; i++)
        {
            EyeBrowsCollider[i].enabled = isCollider;
        }
    }
}
