/*
 * Registers the product IDs from its two serialized lists with Unity IAP on Awake, as consumable
 * or non-consumable, and keeps the store controller that OnInitialized hands back. BuyConsumable
 * and BuyNonConsumable look an ID up by list index and ask that controller to buy it, so they can
 * work only after OnInitialized has run. The store answers through ProcessPurchase, which raises
 * the consumable or non-consumable static event by the product's type and reports the purchase
 * complete. A failure comes through OnPurchaseFailed instead, which logs it and raises
 * PurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public static event Action<PurchaseEventArgs> OnPurchaseConsumable;
    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;
    public static event Action<Product, PurchaseFailureReason> PurchaseFailed;

    [SerializeField] string[] ConsumableProducts;
    [SerializeField] string[] NonConsumableProducts;

    IStoreController storeController;

    void Awake()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in ConsumableProducts)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        foreach (string id in NonConsumableProducts)
        {
            builder.AddProduct(id, ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyConsumable(int index)
    {
        // Indices follow the serialized arrays; an index past the end throws
        // IndexOutOfRangeException before the store is asked.
        BuyProduct(ConsumableProducts[index]);
    }

    public void BuyNonConsumable(int index)
    {
        BuyProduct(NonConsumableProducts[index]);
    }

    void BuyProduct(string id)
    {
        storeController.InitiatePurchase(storeController.products.WithID(id));
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.type == ProductType.Consumable)
        {
            OnPurchaseConsumable?.Invoke(args);
        }
        else
        {
            OnPurchaseNonConsumable?.Invoke(args);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
        PurchaseFailed?.Invoke(product, failureReason);
    }
}
