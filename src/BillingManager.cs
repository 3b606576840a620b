using UnityEngine;

/// <summary>
/// Coin packs bought through the store: a paid pack adds its coins, "coins50k" being 50000.
/// </summary>
public class BillingManager {

    static bool connected;

    public static void init () {

        connected = BillingStore.Connect();

    }

    public static void purchase (string productId) {

        if (connected && BillingStore.Purchase(productId))
        {
            int coins = int.Parse(productId.Substring(5, productId.Length - 6)) * 1000;
            PlayerPrefs.SetInt("PlayerCoins", PlayerPrefs.GetInt("PlayerCoins") + coins);
        }

    }

}
