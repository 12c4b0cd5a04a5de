// Stand-in for the store's in-app purchase plug-in. The store answers unpaid: nothing is
// granted. Only a test's own call (MarkPaid) makes a product paid; a paid product is handed to
// InAppConsoli.Instance.onSuccess, which grants it.
using System.Collections.Generic;
using UnityEngine;

public static class IAPPlugin
{
    static HashSet<string> paid = new HashSet<string>();

    public static void MarkPaid(string sku)
    {
        paid.Add(sku);
    }

    public static void BuyProduct(string sku)
    {
        if (!paid.Contains(sku))
        {
            Debug.Log("[store] purchase of " + sku + " was not completed");
            return;
        }
        InAppConsoli.Instance.onSuccess(sku, sku, 0f);
    }

    public static void RestorePurchases()
    {
        if (paid.Count == 0)
            Debug.Log("[store] no purchase to restore");
        foreach (string sku in paid)
            InAppConsoli.Instance.onSuccess(sku, sku, 0f);
    }
}
