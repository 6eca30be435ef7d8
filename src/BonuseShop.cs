/*
 * Lets the player preview and buy shield, freeze and speed upgrade levels, each up to 6. Start
 * loads the saved levels and lights that many indicator objects. The Upgrade methods raise a
 * pending level and add 450 to a running price, and the Down methods undo pending steps.
 * BuyUpgrade charges the price and saves all three levels at once. Every frame, Update compares
 * the saved money with the price to choose between the buy button and the get-money object.
 */
using UnityEngine.UI;
using UnityEngine;
//BonusesShop script
public class BonuseShop : MonoBehaviour
{
    public GameObject[] SheildUp;
    public GameObject[] FreezeUp;
    public GameObject[] SpeedUp;
    /// <summary>
    /// Holds the total cost of the pending steps that are not yet bought; two shield steps plus one
    /// freeze step give 1350.
    /// </summary>
    int price;

    int sheildCount;
    int freezeCount;
    int speedCount;

    [SerializeField] Text priceTxt;
    [SerializeField] GameObject Coin;
    [SerializeField] GameObject BuyButton;

    [SerializeField] GameObject BuyMoney;

    AudioSource ButtonSound;

    // Start is called before the first frame update
    void Start()
    {
         ButtonSound = GameObject.Find("ButtonSound"). GetComponent<AudioSource>();
        sheildCount = PlayerPrefs.GetInt("sheildUpgrade");
        freezeCount = PlayerPrefs.GetInt("freezeUpgrade");
        speedCount = PlayerPrefs.GetInt("speedUpgrade");

        price = 0;
        Coin.SetActive(false);
        BuyButton.SetActive(false);
        priceTxt.gameObject.SetActive(false);


       

        // Each array needs at least as many elements as the highest saved level, which is 6 after
        // full upgrades, or indexing throws.
        for (int i = 0; i < sheildCount; i++)
        {
            SheildUp[i].SetActive(true);
        }
        
        for (int i = 0; i < freezeCount; i++)
        {
            FreezeUp[i].SetActive(true);
        }
        
        for (int i = 0; i < speedCount; i++)
        {
            SpeedUp[i].SetActive(true);
        }

    }
    void Update() {
        // When money equals the price, neither branch runs, so the buttons and the text color keep
        // their previous state.
        if(PlayerPrefs.GetInt("MoneyPlayer") < price) {
            BuyButton.SetActive(false);
            BuyMoney.SetActive(true);
            priceTxt.color = new Color(1, 0, 0, 1);
        }
        else if (PlayerPrefs.GetInt("MoneyPlayer") > price) {
            BuyButton.SetActive(true);
            BuyMoney.SetActive(false);
            priceTxt.color = new Color(1, 1, 1, 1);
        }
    }
    public void BuyUpgrade()
    {
        ButtonSound.Play();
        // Money must be strictly greater than the price. On success, the pending counts become the
        // saved levels, which also raises the floor that the Down methods check against.
        if(PlayerPrefs.GetInt("MoneyPlayer") > price) {
            PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") - price);
            BuyButton.SetActive(false);
            price = 0;
            Coin.SetActive(false);
            priceTxt.gameObject.SetActive(false);

            PlayerPrefs.SetInt("sheildUpgrade", sheildCount);
            PlayerPrefs.SetInt("freezeUpgrade", freezeCount);
            PlayerPrefs.SetInt("speedUpgrade", speedCount);
        }
    }


    //Sheild
    public void UpgradeSheild() {

        ButtonSound.Play();
        // The cap of 6 keeps sheildCount - 1 within the six indicator slots; the freeze and speed
        // methods use the same limit.
        if(sheildCount < 6) {
            BuyButton.SetActive(true);
            Coin.SetActive(true);
            priceTxt.gameObject.SetActive(true);

            sheildCount +=1;
            price +=450;

            SheildUp[sheildCount - 1].SetActive(true);
            priceTxt.text = price.ToString();
        }
    }

    //Freeze
    public void UpgradeFreeze() {
        ButtonSound.Play();
        if(freezeCount < 6) {
            BuyButton.SetActive(true);
            Coin.SetActive(true);
            priceTxt.gameObject.SetActive(true);

            freezeCount +=1;
            price +=450;

            FreezeUp[freezeCount - 1].SetActive(true);
            priceTxt.text = price.ToString();
        }
    }
    
    //Speed
    public void UpgradeSpeed() {
        ButtonSound.Play();
        if(speedCount < 6) {
            BuyButton.SetActive(true);
            Coin.SetActive(true);
            priceTxt.gameObject.SetActive(true);

            speedCount +=1;
            price +=450;

            SpeedUp[speedCount - 1].SetActive(true);
            priceTxt.text = price.ToString();
        }
    }
    
    //MinusSheild
    public void UpgradeSheildDown() {
        ButtonSound.Play();
        // Only pending steps can be undone: the count never drops below the saved level, so bought
        // upgrades are not refunded. Each undo removes 450, so a price of 900 becomes 450.
        if(sheildCount > PlayerPrefs.GetInt("sheildUpgrade")) {
            BuyButton.SetActive(true);
            Coin.SetActive(true);
            priceTxt.gameObject.SetActive(true);
            
            // The indicator is hidden before the count drops, because sheildCount - 1 is the index
            // of the highest lit slot.
            SheildUp[sheildCount - 1].SetActive(false);

            sheildCount -=1;
            price -=450;

            priceTxt.text = price.ToString();
        }
    }
    //MinusFreeze
    public void UpgradeFreezeDown() {
        ButtonSound.Play();
        if(freezeCount > PlayerPrefs.GetInt("freezeUpgrade")) {
            BuyButton.SetActive(true);
            Coin.SetActive(true);
            priceTxt.gameObject.SetActive(true);
            
            FreezeUp[freezeCount - 1].SetActive(false);

            freezeCount -=1;
            price -=450;

            priceTxt.text = price.ToString();
        }
    }
    //MinusrSpeed
    public void UpgradeSpeedDown() {
        ButtonSound.Play();
        if(speedCount > PlayerPrefs.GetInt("speedUpgrade")) {
            BuyButton.SetActive(true);
            Coin.SetActive(true);
            priceTxt.gameObject.SetActive(true);
            
            SpeedUp[speedCount - 1].SetActive(false);

            speedCount -=1;
            price -=450;

            priceTxt.text = price.ToString();
        }
    }
}
