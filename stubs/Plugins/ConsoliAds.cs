// Stand-in for the ConsoliAds ads service: nothing is shown, what would be shown is printed. A
// rewarded video is ready one second after it is loaded; showing a ready one uses it up and
// raises onRewardedVideoAdCompletedEvent, as a watched video does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public static event Action onRewardedVideoAdCompletedEvent;
    readonly Dictionary<int, float> rewardedReadyAt = new Dictionary<int, float>();

    void Awake()
    {
        // One service object for the whole run, kept across scenes.
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowBanner(int placement)
    {
        Debug.Log("[ads] banner " + placement + " shown");
    }

    public void HideBanner()
    {
        Debug.Log("[ads] banner hidden");
    }

    public void hideAllAds()
    {
        Debug.Log("[ads] all ads hidden");
    }

    public void ShowInterstitial(int placement)
    {
        Debug.Log("[ads] interstitial " + placement + " shown");
    }

    public void LoadRewarded(int placement)
    {
        if (!rewardedReadyAt.ContainsKey(placement))
            rewardedReadyAt[placement] = Time.time + 1f;
    }

    public bool IsRewardedVideoAvailable(int placement)
    {
        return rewardedReadyAt.TryGetValue(placement, out float readyAt) && Time.time >= readyAt;
    }

    public void ShowRewardedVideo(int placement)
    {
        if (!IsRewardedVideoAvailable(placement))
        {
            Debug.Log("[ads] no rewarded video " + placement + " ready");
            return;
        }
        rewardedReadyAt.Remove(placement);
        Debug.Log("[ads] rewarded video " + placement + " plays to the end");
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}
