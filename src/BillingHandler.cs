/*
 * Sets up the billing manager once when the component wakes, then gives each coin pack a public
 * method that sends that pack's product id string to the purchase call.
 */
using UnityEngine;
using UnityEngine.UI;

public class BillingHandler : MonoBehaviour
{

    /// <summary>
    /// Unity calls Awake before this component takes input, so init comes before any purchase.
    /// </summary>
    void Awake()
    {
        BillingManager.init();
    }

    public void Purchase50K() {
        BillingManager.purchase ("coins50k");
    }

    public void Purchase150K() {
        BillingManager.purchase ("coins150k");
    }
    public void Purchase300K() {
        BillingManager.purchase ("coins300k");
    }
    public void Purchase500K() {
        BillingManager.purchase ("coins500k");
    }
    public void Purchase1000K() {
        BillingManager.purchase ("coins1000k");
    }

}
