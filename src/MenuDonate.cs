/*
 * Listens to PurchaseManager's purchase events, and after a successful no_ads purchase it removes
 * the no-ads button and saves that state.
 */
using UnityEngine;
using UnityEngine.Purchasing;
public class MenuDonate : MonoBehaviour
{

    GameObject NoAds;
     
    void Awake() {

       

        NoAds = GameObject.Find("NoAds");

        PurchaseManager.OnPurchaseNonConsumable += PurchaseManager_OnPurchaseNonConsumable;
        PurchaseManager.PurchaseFailed += PurchaseManager_PurchaseFailed;
    }

    void OnDestroy()
    {
        // Unsubscribing here stops the static events from calling handlers on a destroyed object.
        PurchaseManager.OnPurchaseNonConsumable -= PurchaseManager_OnPurchaseNonConsumable;
        PurchaseManager.PurchaseFailed -= PurchaseManager_PurchaseFailed;
    }

    private void PurchaseManager_PurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        
    }

    private void PurchaseManager_OnPurchaseNonConsumable (PurchaseEventArgs args)
    {
        if(args.purchasedProduct.definition.id== "no_ads")
        {
            Destroy(NoAds);
            // MainMenu.Awake reads this flag to keep the button destroyed on later launches.
            PlayerPrefs.SetString("NoAds", "true");
        }
        Debug.Log(args.purchasedProduct.definition.id);
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
