/*
 * Credits coins to the MoneyPlayer PlayerPrefs key, the balance ColorController spends, when
 * PurchaseManager reports a consumable purchase, mapping each product id to a fixed amount.
 * Handlers are attached in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.Purchasing;
public class DanateShop : MonoBehaviour
{
    AudioSource ButtonSound;
    void Start()
    {
        ButtonSound = GameObject.Find("ButtonSound").GetComponent<AudioSource>();
        PurchaseManager.OnPurchaseConsumable += PurchaseManager_OnPurchaseConsumable;
        PurchaseManager.PurchaseFailed += PurchaseManager_PurchaseFailed;
    }

    /// <summary>
    /// Removing the handlers stops the static events from calling into a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        PurchaseManager.OnPurchaseConsumable -= PurchaseManager_OnPurchaseConsumable;
        PurchaseManager.PurchaseFailed -= PurchaseManager_PurchaseFailed;
    }

    /// <summary>
    /// A failed purchase changes nothing here.
    /// </summary>
    private void PurchaseManager_PurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        
    }

    private void PurchaseManager_OnPurchaseConsumable(PurchaseEventArgs args)
    {
        ButtonSound.Play();
        // Each id adds only its own amount. An id matching none of these adds nothing but is still
        // logged below.
        if (args.purchasedProduct.definition.id == "money_300")
        {
            PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") + 300);
        }

        if (args.purchasedProduct.definition.id == "money_450")
        {
            PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") + 450);
        }

        if (args.purchasedProduct.definition.id == "money_1000")
        {
            PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") + 1000);
        }

        if (args.purchasedProduct.definition.id == "money_2000")
        {
            PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") + 2000);
        }

        if (args.purchasedProduct.definition.id == "money_3000")
        {
            PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") + 3000);
        }

        if (args.purchasedProduct.definition.id == "money_5000")
        {
            PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") + 5000);
        }
        Debug.Log(args.purchasedProduct.definition.id);
    }

    void Update()
    {
    }
}
