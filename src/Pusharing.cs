using CodeStage.AntiCheat.ObscuredTypes;
using InAppBilling;
using UnityEngine;

/// <summary>
/// Purchase manager: coin packs ("1500k" to "25k", thousands of coins), three roulette tickets, all cars
/// and no ads, bought through the in-app store. Only a paid purchase is credited to the prefs, and then
/// the menu ("GetMany") and the level overlay ("reloadMany") read the balance again. One instance serves
/// the menu and the levels.
/// </summary>
public class Pusharing : MonoBehaviour
{
    private const int allCarsCoins = 50000;

    private void OnEnable()
    {
        Messenger<string>.AddListener("buy", Purchase);
    }

    private void OnDisable()
    {
        Messenger<string>.RemoveListener("buy", Purchase);
    }

    private void Start()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary> Price text of the menu's cards, as the store gives it: 1 is all cars, 2 is no ads. </summary>
    public string GetPrice(int card)
    {
        return Store.Price(card == 1 ? "allcars" : "noads");
    }

    public void purchaseAllCar()
    {
        Purchase("allcars");
    }

    public void purchaseNoAds()
    {
        Purchase("noads");
    }

    private void Purchase(string product)
    {
        Store.Purchase(product, Credit);
    }

    private void Credit(string product)
    {
        switch (product)
        {
            case "3tickets":
                ObscuredPrefs.SetInt("ticket", ObscuredPrefs.GetInt("ticket") + 3);
                break;
            case "noads":
                ObscuredPrefs.SetBool("noAds", true);
                break;
            case "allcars":
                for (int i = 1; i <= FindObjectOfType<SmartLocalization.menuGUI>().cars.Length; i++)
                    ObscuredPrefs.SetBool("carOpen" + i, true);
                ObscuredPrefs.SetInt("Many", ObscuredPrefs.GetInt("Many") + allCarsCoins);
                break;
            default:
                ObscuredPrefs.SetInt("Many", ObscuredPrefs.GetInt("Many") + int.Parse(product.TrimEnd('k')) * 1000);
                break;
        }
        ObscuredPrefs.Save();
        Messenger.Broadcast("GetMany");
        Messenger.Broadcast("reloadMany");
    }
}
