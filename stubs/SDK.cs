// Stand-in for the ads and billing SDK. A rewarded ad counts as watched at once. Billing answers
// unpaid: BuySucceeded is called only after a test's own call has set paid.
using System;
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
}

public class SDKManager
{
    static SDKManager instance = new SDKManager();
    public bool paid;

    public static SDKManager Instance() { return instance; }

    public void WatchRewardAd(RewardWatchAdButton button)
    {
        button.finishWatchAdAction();
    }

    public void BillItem(SDKComponent buyer, string paykey)
    {
        Debug.Log("Billing " + paykey + (paid ? ": paid" : ": unpaid"));
        if (paid)
        {
            buyer.BuySucceeded();
        }
    }
}

public class RewardWatchAdButton : MonoBehaviour
{
    public Action finishWatchAdAction;
    public Action<RewardWatchAdButton> availableActionButton;

    public void OnClick()
    {
        availableActionButton(this);
    }
}
