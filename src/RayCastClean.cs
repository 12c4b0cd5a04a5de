/*
 * Lets a dragged spa tool act on face items. Each frame it casts a ray from brushTip along the
 * main camera's forward direction and reacts to the tag of whatever it hits. The mode flags set on
 * each instance decide which tags it answers to, so one script serves the eyebrow, pimple,
 * dark-circle, blackhead, cucumber and towel tools. A handled hit turns off that item's
 * BoxCollider so later frames skip it, counts it, and sets a static completion flag on SPAManager
 * once that activity's total is reached. The OnClick methods swap the tool and its button, so a
 * placed patch or cucumber can be taken back and placed again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;
public class RayCastClean : MonoBehaviour
{
    public ParticleSystem StarParticles;
    public bool isRemovingDarkCircle;
    public bool isRemovingBlackHeads;
    public bool isApplyingCucumber;
    public bool isApplyingTowel;
    public bool isRemovingPimples;
    public Transform brushTip;
    public Sprite blackHeadPatchSprite;
    bool isBlackHeadMaskPlaced;
    /// <summary>
    /// Static, so every instance shares it and it keeps its value across scene loads. Two cucumber
    /// tools that each place one cucumber bring it to 2. It goes back to 0 once the cucumbers are
    /// complete.
    /// </summary>
    static int cucumberCount = 0;
    public bool isRemovingEyebrowsHair;
    public GameObject EyebrowTool;
    Sprite EyebrowToolMainSprite;
    public GameObject Hair;
    public GameObject BlackHeadBtn;
    public GameObject BlackHeadOnNose;
    public GameObject CucumberBtn;
    public GameObject CucumberOnEye;
    public GameObject[] ActivityBtn;
    /// <summary>
    /// Gathers eyebrow hairs, pimples and dark circles as they are hit. Those objects are destroyed
    /// within two seconds, after which Unity reports their entries as null.
    /// </summary>
    public List<GameObject> hitTransform = new List<GameObject>();
    /// <summary>
    /// Hit counters for each activity. They start at 0 for each new instance and are compared
    /// against fixed totals in Update.
    /// </summary>
    int eyeBrowCount;
    int pimpleCount;
    int darkCircleCount;
    /// <summary>
    /// Caches the eyebrow tool's starting sprite only when this instance plucks eyebrows.
    /// </summary>
    void Start()
    {
        hitTransform.Clear();
        if (isRemovingEyebrowsHair)
        {
            EyebrowToolMainSprite = EyebrowTool.GetComponent<Image>().sprite;
        }
    }
    void Update()
    {
        RaycastHit hitInfo;
        // The ray reaches 1000 units. Hitting nothing, or a collider tagged Paintable, does
        // nothing this frame.
        if (Physics.Raycast(brushTip.position, Camera.main.transform.forward, out hitInfo, 1000))
        {
            if (!hitInfo.collider.gameObject.CompareTag("Paintable"))
            {
                // The tag and the mode flag must both match, so a tool affects only its own kind
                // of item even when the ray crosses others.
                if (hitInfo.collider.gameObject.CompareTag("EyebrowsHair") && isRemovingEyebrowsHair)
                {
                    hitTransform.Add(hitInfo.transform.gameObject);
                    // Destroy waits one second, but the collider is turned off now and the
                    // Rigidbody stops being kinematic. The hair then moves under physics briefly
                    // and is not counted again on the next frame.
                    Destroy(hitInfo.transform.gameObject, 1.0f);
                    hitInfo.transform.GetComponent<BoxCollider>().enabled = false;
                    hitInfo.transform.GetComponent<Rigidbody>().isKinematic = false;
                    // Shows animation frame 0 at its native size. EyeBrowToolSecondSprite switches
                    // to frame 1 0.2 s later, which makes a short pluck animation.
                    EyebrowTool.GetComponent<Image>().sprite = EyebrowTool.GetComponent<SpriteAnimation>().frames[0];
                    EyebrowTool.GetComponent<Image>().SetNativeSize();
                    Invoke("EyeBrowToolSecondSprite", 0.2f);
                    eyeBrowCount += 1;
                    ActivitySounds.Instance.EyeBrowPluckingSound();
                    // Twelve hairs complete the activity. The block below runs whenever the flag
                    // is already true, so it fires on the twelfth hit and on any later hair hit.
                    if (eyeBrowCount == 12)
                    {
                        SPAManager.isEyebrowsRemoved = true;
                    }
                    if (SPAManager.isEyebrowsRemoved)
                    {
                        StarParticles.Play();
                        ActivitySounds.Instance.ActivityDoneSound();
                        GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Completed : (EyeBrowsPlucking)");
                    }
                }
                if (hitInfo.collider.gameObject.CompareTag("Pimple") && isRemovingPimples)
                {
                    hitTransform.Add(hitInfo.transform.gameObject);
                    // The pimple is doubled in size and removed half a second later. Turning off
                    // the collider keeps it from being counted again on each frame until then.
                    hitInfo.transform.localScale = new Vector3(2, 2, 2);
                    Destroy(hitInfo.transform.gameObject, 0.5f);
                    hitInfo.transform.GetComponent<BoxCollider>().enabled = false;
                    pimpleCount += 1;
                    ActivitySounds.Instance.PimplePopingSound();
                    // Sixteen pimples finish the activity.
                    if (pimpleCount == 16)
                    {
                        SPAManager.isPimplesRemoved = true;
                    }
                    if (SPAManager.isPimplesRemoved)
                    {
                        StarParticles.Play();
                        ActivitySounds.Instance.ActivityDoneSound();
                        GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Completed : (PimplesOnCheecks)");
                    }
                }
                if (hitInfo.collider.gameObject.CompareTag("DarkCircle") && isRemovingDarkCircle)
                {
                    hitTransform.Add(hitInfo.transform.gameObject);
                    // Mathf.Lerp(2, 0, 1) returns the end value 0, so the alpha drops to zero at
                    // once. The invisible object is destroyed after 2 s.
                    hitInfo.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Mathf.Lerp(2, 0, 1));
                    Destroy(hitInfo.transform.gameObject, 2.0f);
                    hitInfo.transform.GetComponent<BoxCollider>().enabled = false;
                    darkCircleCount += 1;
                    ActivitySounds.Instance.ItemDoneSound();
                    // Two dark circles complete the activity.
                    if (darkCircleCount == 2)
                    {
                        SPAManager.isDarkCircleRemoved = true;
                    }
                    if (SPAManager.isDarkCircleRemoved)
                    {
                        StarParticles.Play();
                        ActivitySounds.Instance.ActivityDoneSound();
                        GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Completed : (DarkCirclesUnderEyes)");
                    }
                }
                if (hitInfo.collider.gameObject.CompareTag("BlackHead") && isRemovingBlackHeads)
                {
                    // Keeps the hit patch so OnClickBlackHeadDrop can turn its collider back on
                    // later. A single hit completes this activity.
                    BlackHeadOnNose = hitInfo.transform.gameObject;
                    BlackHeadOnNose.GetComponent<BoxCollider>().enabled = false;
                    BlackHeadOnNose.GetComponent<SpriteRenderer>().enabled = false;
                    // The tool rewinds its TweenPosition and deactivates itself, which also stops
                    // its Update. Its button is shown again with its own tween rewound.
                    this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                    this.gameObject.SetActive(false);
                    BlackHeadBtn.SetActive(true);
                    BlackHeadBtn.GetComponent<TweenPosition>().ResetToBeginning();
                    SPAManager.isBlackHeadRemoved = true;
                    ActivitySounds.Instance.PatchRemovingSound();
                    if (SPAManager.isBlackHeadRemoved)
                    {
                        StarParticles.Play();
                        ActivitySounds.Instance.ActivityDoneSound();
                        GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Completed : (BlackHeadOnNose)");
                    }
                }
                if (hitInfo.collider.gameObject.CompareTag("Cucumber") && isApplyingCucumber)
                {
                    CucumberOnEye = hitInfo.transform.gameObject;
                    CucumberOnEye.GetComponent<BoxCollider>().enabled = false;
                    this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                    this.gameObject.SetActive(false);
                    // Counts on the shared static, so the second cucumber placed by either tool
                    // completes the activity, and the count is then reset.
                    cucumberCount += 1;
                    CucumberBtn.SetActive(true);
                    CucumberBtn.GetComponent<TweenPosition>().ResetToBeginning();
                    ActivitySounds.Instance.ItemDoneSound();
                    if (cucumberCount == 2)
                    {
                        SPAManager.isCucumbersOn = true;
                    }
                    if (SPAManager.isCucumbersOn)
                    {
                        cucumberCount = 0;
                        StarParticles.Play();
                        ActivitySounds.Instance.ActivityDoneSound();
                        GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Completed : (CucumbersOnEye)");
                    }
                }
                if (hitInfo.collider.gameObject.CompareTag("Towel") && isApplyingTowel)
                {
              
                    // Showing the towel's mesh and hiding Hair puts the towel on. The tool's
                    // parent is deactivated, not the tool itself.
                    hitInfo.transform.gameObject.GetComponent<MeshRenderer>().enabled = true;
                    hitInfo.transform.GetComponent<BoxCollider>().enabled = false;
                    this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                    this.gameObject.transform.parent.gameObject.SetActive(false);
                    Hair.SetActive(false);
                    SPAManager.isTowelOn = true;
                    ActivitySounds.Instance.ItemDoneSound();
                    if (SPAManager.isTowelOn)
                    {
                        // Depends on SPAManager.instance, which SPAManager.Start sets. It brings
                        // back the navigation and tool progress UI and moves ToolManager on to the
                        // next tool.
                        SPAManager.instance.NextBtn.SetActive(true);
                        SPAManager.instance.BackButton.SetActive(true);
                        SPAManager.instance.ToolBarProgress.SetActive(true);
                        StarParticles.Play();
                        ActivitySounds.Instance.ActivityDoneSound();
                        ToolManager.Instance.NextSelectedTool();
                        GameAnalytics.NewDesignEvent("UI_Navigamtion : SPA_Screen : Activity_Completed : (TowelOnHead)");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Invoked 0.2 s after an eyebrow hit to show frame 1. The SpriteAnimation needs at least two
    /// frames.
    /// </summary>
    public void EyeBrowToolSecondSprite()
    {
        EyebrowTool.GetComponent<Image>().sprite = EyebrowTool.GetComponent<SpriteAnimation>().frames[1];
        EyebrowTool.GetComponent<Image>().SetNativeSize();
    }
    /// <summary>
    /// Turns the collider of the last stored blackhead patch back on, so the tool can hit it again.
    /// It then rewinds the tool's tween and hides the tool.
    /// </summary>
    public void OnClickBlackHeadDrop()
    {
        BlackHeadOnNose.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same as OnClickBlackHeadDrop, for the last cucumber this instance placed.
    /// </summary>
    public void OnClickCucumberDrop()
    {
        CucumberOnEye.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reverse of the drop: shows the tool again and hides its button.
    /// </summary>
    public void OnClickCucumberDropTween()
    {
        this.gameObject.SetActive(true);
        CucumberBtn.SetActive(false);
    }
    /// <summary>
    /// The same swap, for the blackhead tool.
    /// </summary>
    public void OnClickBlackHeadMoveTween()
    {
        this.gameObject.SetActive(true);
        BlackHeadBtn.SetActive(false);
    }
}
