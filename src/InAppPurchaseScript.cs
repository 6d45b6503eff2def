using UnityEngine;

/// <summary>
/// The coin packs and the remove-ads purchase. Each is charged through Adunion4Unity.Pay; the pay
/// SDK answers on AdPayCallback, which runs the purchase's callback only when it was paid.
/// </summary>
public class InAppPurchaseScript
{
    private const string ProductPrefix = "com.unity3d.stickmanchamps.elite.shooter.strikeforce.";
    public const string Consumable500Coins = ProductPrefix + "500coins";
    public const string Consumable1000Coins = ProductPrefix + "1000coins";
    public const string Consumable2000Coins = ProductPrefix + "2000coins";
    public const string Consumable4500Coins = ProductPrefix + "4500coins";
    public const string Consumable6000Coins = ProductPrefix + "6000coins";
    public const string Consumable10000Coins = ProductPrefix + "10000coins";
    public const string Consumable15000Coins = ProductPrefix + "15000coins";

    private static InAppPurchaseScript mInstance;

    public int RewaredVideoCase;

    public static InAppPurchaseScript Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new InAppPurchaseScript();
            }
            return mInstance;
        }
    }

    public void Buy500Coins() { BuyCoins(Consumable500Coins, 500); }
    public void Buy1000Coins() { BuyCoins(Consumable1000Coins, 1000); }
    public void Buy2000Coins() { BuyCoins(Consumable2000Coins, 2000); }
    public void Buy4500Coins() { BuyCoins(Consumable4500Coins, 4500); }
    public void Buy6000Coins() { BuyCoins(Consumable6000Coins, 6000); }
    public void Buy10000Coins() { BuyCoins(Consumable10000Coins, 10000); }
    public void Buy15000Coins() { BuyCoins(Consumable15000Coins, 15000); }

    void BuyCoins(string product, int coins)
    {
        // Adunion4Unity makes AdPayCallback on its first use, so it is asked for first.
        Adunion4Unity sdk = Adunion4Unity.Instance;
        AdPayCallback.Instance.SetCallback(delegate (string paidProduct)
        {
            Debug.Log("+++ InAppPurchaseScript paid: " + paidProduct + ", coins: " + coins);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + coins);
            MainMenu.Instance.LoadCoinsVisuals();
        });
        // Pay looks the pay id up from the product.
        sdk.Pay(0, product);
    }

    public void BuyRemoveAds()
    {
        Adunion4Unity sdk = Adunion4Unity.Instance;
        AdPayCallback.Instance.SetCallback(delegate (string paidProduct)
        {
            Debug.Log("+++ InAppPurchaseScript paid: remove ads");
            PlayerPrefs.SetInt("RemoveAds", 1);
            MainMenu.Instance.RemoveAdsButton.SetActive(false);
        });
        sdk.Pay(7);
    }
}
