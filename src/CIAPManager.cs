/*
 * Grants the reward for a completed store purchase, keyed by the product ID string passed to the
 * static OnPurchaseComplete. A premium purchase turns ads off. Currency packs add diamonds and
 * show the same amount in the reward view. The two subscription products mark the subscription
 * bought, reload its state through RefreshSubscription and send the game to the main menu.
 */
using UnityEngine;

public class CIAPManager : MonoBehaviour
{
    void Start ()
    {	
	}
	
	void Update ()
    {	
	}

    /// <summary>
    /// IDs are compared exactly and case-sensitively. An ID that matches no branch is only printed
    /// and grants nothing. A null productId throws at the first Equals call.
    /// </summary>
    public static void OnPurchaseComplete(string productId)
    {
        print("OnPurchaseComplete:" + productId);
        if (productId.Equals("com.sampledev.ballmayhem.noads"))
        {
            VoodooSauce.EnablePremium();
            SingletonMB<RewardView>.Instance.SetNoAds();
        }
        else if (productId.Equals("com.sampledev.ballmayhem.diamond1"))
        {
            // Each pack passes one amount to both calls, so the credited currency and the figure
            // in the reward popup stay equal. For example, diamond1 adds 450 and shows 450.
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(450);
            SingletonMB<RewardView>.Instance.SetReward(450);
        }
        else if (productId.Equals("com.sampledev.ballmayhem.diamond2"))
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(1050);
            SingletonMB<RewardView>.Instance.SetReward(1050);
        }
        else if (productId.Equals("com.sampledev.ballmayhem.diamond3"))
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(2250);
            SingletonMB<RewardView>.Instance.SetReward(2250);
        }
        else if (productId.Equals("com.sampledev.ballmayhem.diamond4"))
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(7500);
            SingletonMB<RewardView>.Instance.SetReward(7500);
        }
        else if (productId.Equals("com.sampledev.ballmayhem.diamond5"))
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(17500);
            SingletonMB<RewardView>.Instance.SetReward(17500);
        }
        else if (productId.Equals("com.sampledev.ballmayhem.membershipweekly"))
        {
            // Weekly and monthly run the same three steps, and only the log text tells them apart.
            SingletonMB<SubManager>.Instance.PurchasedSubscriptionSuccess();
            RefreshSubscription();
            SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.MAIN_MENU);
            Debug.Log("ON PURCHASE SUB COMPLETE == WEEK");
        }
        else if (productId.Equals("com.sampledev.ballmayhem.membershipmonthly"))
        {
            SingletonMB<SubManager>.Instance.PurchasedSubscriptionSuccess();
            RefreshSubscription();
            SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.MAIN_MENU);
            Debug.Log("ON PURCHASE SUB COMPLETE == MONTH");
        }
    }

    /// <summary>
    /// Skips the reload when no SubManager instance is returned.
    /// </summary>
    public static void RefreshSubscription()
    {
        if (SingletonMB<SubManager>.Instance != null)
        {
            SingletonMB<SubManager>.Instance.Reload();
        }
    }
}
