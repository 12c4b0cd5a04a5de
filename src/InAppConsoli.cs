/*
 * Handles a successful in-app purchase by its SKU: it stores unlock and ad-removal flags in
 * PlayerPrefs, hides ads through ConsoliAds, deactivates the matching store buttons by name and
 * logs GameAnalytics design events. Awake publishes the component as a static instance so purchase
 * callbacks can reach it.
 */
using UnityEngine;

public class InAppConsoli : MonoBehaviour
{
    public static InAppConsoli Instance;
    public System.Action<int> InAppFired;

    void Awake()
    {
        // With several instances, Instance points to whichever awoke last.
        Instance = this;


    }

    public void onSuccess(string prod_name, string sku, float amount)
    {

        Debug.Log("On Success Call");
		
        if (sku != null)
        {
            Debug.Log(sku + "???????????????????????");
        }


        // An SKU matching no case, including null, changes nothing.
        switch (sku)
        {
           
            // The test SKU grants both entitlements but sends no analytics events.
            case "android.test.purchased":
                Debug.Log("******Testing********");
                PlayerPrefs.SetInt(Constants.UnLockAll, 1);
                PlayerPrefs.SetInt("RemoveAds", 1);
                ConsoliAds.Instance.hideAllAds();
                ConsoliAds.Instance.HideBanner();
                GameObject.Find("UnlockAll").SetActive(false);
                GameObject.Find("RemoveAds").SetActive(false);
                PlayerPrefs.Save();
                break;
            // Unlock-all also includes ad removal, so it writes both flags and sends two design
            // events.
            case "com.fp.unlockall":
                Debug.Log("******Unlocking All********");
                PlayerPrefs.SetInt(Constants.UnLockAll, 1);
                PlayerPrefs.Save();
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("InAPP : Unlock_All : Successful");

                PlayerPrefs.SetInt("RemoveAds", 1);
                ConsoliAds.Instance.hideAllAds();
                ConsoliAds.Instance.HideBanner();
                GameObject.Find("RemoveAds").SetActive(false);
                PlayerPrefs.Save();
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("InAPP : Remove_Ads : Successful");
                break;
            // Ad removal alone leaves the unlock-all flag untouched.
            case "com.fp.removeads":
                Debug.Log("******Removing Ads********");
                PlayerPrefs.SetInt("RemoveAds", 1);
                ConsoliAds.Instance.hideAllAds();
                ConsoliAds.Instance.HideBanner();
                GameObject.Find("RemoveAds").SetActive(false);
                PlayerPrefs.Save();
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("InAPP : Remove_Ads : Successful");
                break;

        }
    }


}
