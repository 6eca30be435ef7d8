/*
 * Handles in-app purchase results for the menu. Start subscribes to the static events of
 * PurchaseManager, and OnDestroy removes the same handlers so a destroyed object is not called
 * later. When a non-consumable purchase of the "premium_akk" product completes, it plays the
 * button sound, saves "Prem" as "true" in PlayerPrefs and hides the premium button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class DonateGame : MonoBehaviour 
{
	private AudioSource ButtonSound;
    public GameObject ButtonPrem;

    void Start () 
	{
		// The scene needs an object named "ButtonSound" with an AudioSource, or GetComponent is
		// called on null.
		ButtonSound = GameObject.Find ("ButtonSound").GetComponent<AudioSource> ();

        PurchaseManager.OnPurchaseNonConsumable += PurchaseManager_OnPurchaseNonConsumable;
        PurchaseManager.PurchaseFailed += PurchaseManager_PurchaseFailed;

    }

    void OnDestroy()
    {
        PurchaseManager.OnPurchaseNonConsumable -= PurchaseManager_OnPurchaseNonConsumable;
        PurchaseManager.PurchaseFailed -= PurchaseManager_PurchaseFailed;
    }

    private void PurchaseManager_PurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
       
    }

    private void PurchaseManager_OnPurchaseNonConsumable(PurchaseEventArgs args)
    {
        ButtonSound.Play();
        
        if (args.purchasedProduct.definition.id == "premium_akk")
        {
            // takeCoin reads this flag and gives two coins per pickup instead of one.
            PlayerPrefs.SetString("Prem", "true");
            ButtonPrem.SetActive(false);
        }
            
    }

    void Update () 
	{
		
	}
}
