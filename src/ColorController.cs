/*
 * Runs a colour shop for three parts of a character model, the materials Had, Body and Eyes, each
 * stepping through its own colour array. Awake swaps each saved colour to index 0, so index 0
 * stands for the colour being worn and Update treats it as nothing to sell. The arrow methods move
 * an index and preview the colour on the material. Update reads coins and per-index ownership
 * flags from PlayerPrefs every frame to set the price and show Buy or Select. BuyBut spends coins
 * and records ownership, and SelectBut saves the chosen indices and colours and moves them to
 * index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorController : MonoBehaviour
{
    public Material Had;
    public Material Body;
    public Material Eyes;
    /// <summary>
    /// Current position in each colour array; 0 is the worn colour after Awake's swap, and all
    /// three at 0 hides every shop button.
    /// </summary>
    int iEyes = 0;
    int iHad = 0;
    int iBody = 0;

    /// <summary>
    /// Static copies of the last selected colours, filled by SelectBut from the JSON it saves, so
    /// other classes can read them without a reference to this object.
    /// </summary>
    static public Color HadColor;
    static public Color BodyColor;
    static public Color EyesColor;
    /// <summary>
    /// Set true by SelectBut and not reset anywhere in this class.
    /// </summary>
    static public bool SelectSwitch = false;

    public Text PriceText;
    public GameObject PriceGameobject;
    /// <summary>
    /// Starts at 100 in Start; Update replaces it with 300 for each shown part whose colour is not
    /// yet owned.
    /// </summary>
    public int priceForColor = 0;

    public GameObject BuyButton;
    public GameObject BuyMoney;
    public GameObject SelectButton;
    Color HelpColor;

    /// <summary>
    /// Each array is reordered at runtime by swaps with index 0, so a position does not stay tied
    /// to one colour across selections; OriginalIndex maps a position back to the first order.
    /// </summary>
    public Color[] ShopColor = new Color[10];
    public Color[] ShopColorEyes = new Color[10];
    public Color[] ShopColorHad = new Color[10];
    AudioSource ButtonSound;

    /// <summary>
    /// Swaps the saved index with 0 in each array: with a saved index of 4, the colour at 4 moves
    /// to 0 and the old first colour moves to 4. A missing key reads as 0, so the swap leaves the
    /// array unchanged, and a saved index must lie inside the array.
    /// </summary>
    void Awake()
    {
        HelpColor = ShopColor[0];
        ShopColor[0] = ShopColor[PlayerPrefs.GetInt("BodyColorArray")];
        ShopColor[PlayerPrefs.GetInt("BodyColorArray")] = HelpColor;

        HelpColor = ShopColorEyes[0];
        ShopColorEyes[0] = ShopColorEyes[PlayerPrefs.GetInt("EyesColorArray")];
        ShopColorEyes[PlayerPrefs.GetInt("EyesColorArray")] = HelpColor;

        HelpColor = ShopColorHad[0];
        ShopColorHad[0] = ShopColorHad[PlayerPrefs.GetInt("HadColorArray")];
        ShopColorHad[PlayerPrefs.GetInt("HadColorArray")] = HelpColor;

    }
    /// <summary>
    /// Paints the materials from PlayerColor's values rather than from the arrays, and finds the
    /// shared click sound by the object name ButtonSound, which must exist in the scene.
    /// </summary>
    void Start()
    {
        ButtonSound = GameObject.Find("ButtonSound").GetComponent<AudioSource>();
        Had.color = PlayerColor.HadColorGame;
        Body.color = PlayerColor.BodyColorGame;
        // The eye colour lives in the shader property _SpecColor, not in Material.color, here and
        // in every other eye method.
        Eyes.SetColor("_SpecColor", PlayerColor.EyesColorGame);
        priceForColor = 100;
        PriceText.text = priceForColor.ToString();
    }
    void Update()
    {

        // Coins are read every frame, so coins credited elsewhere show at once. When coins equal
        // the price neither branch runs and the buttons keep their last state.
        if (PlayerPrefs.GetInt("MoneyPlayer") < priceForColor)
        {
            BuyButton.SetActive(false);
            BuyMoney.SetActive(true);
            PriceText.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
        }
        else if (PlayerPrefs.GetInt("MoneyPlayer") > priceForColor)
        {
            BuyButton.SetActive(true);
            BuyMoney.SetActive(false);
            PriceText.color = new Color(1f, 1f, 1f, 1f);
        }

        // This chain charges 300 for each part with an index above 0 that is not owned (its flag
        // is not 1), and it shows Select when all such parts are owned. The first five branches
        // handle all three indices above 0, and the later ones handle two or one. Example: iEyes 2
        // owned, iHad 5 not owned and iBody 7 not owned gives 600. Order matters, because later
        // branches test looser conditions that would also match earlier cases.
        if (iEyes > 0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) != 1 && iBody > 0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1 || iEyes > 0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) != 1 && iHad > 0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1 && iBody > 0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1 || iEyes > 0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) != 1 && iHad > 0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) != 1 && iBody > 0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1)
        {
            PriceGameobject.SetActive(true);
            SelectButton.SetActive(false);
            priceForColor = 600;
            PriceText.text = priceForColor.ToString();
        }
        else if (iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1 && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1 || iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) != 1  && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1 || iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) != 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1 && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1)
        {
            PriceGameobject.SetActive(true);
            SelectButton.SetActive(false);
            priceForColor = 300;
            PriceText.text = priceForColor.ToString();
        }
        else if(iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) != 1 || iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1 || iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1 && iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) != 1 || iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1 && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1 || iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) != 1 || iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1 && iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) != 1)
        {
            PriceGameobject.SetActive(true);
            SelectButton.SetActive(false);
            priceForColor = 300;
            PriceText.text = priceForColor.ToString();
        }
        else if (iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) != 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) != 1 && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1)
        {
            PriceGameobject.SetActive(true);
            SelectButton.SetActive(false);
            priceForColor = 900;
            PriceText.text = priceForColor.ToString();
        }
        else if (iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1 && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1)
        {
            // Everything shown is owned, so Select replaces Buy and the price is hidden.
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
            PriceGameobject.SetActive(false);
        }
        else if(iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString())!=1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString())!=1 || iEyes > 0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) != 1 && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1 || iBody > 0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1 && iHad > 0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) != 1)
        {
            PriceGameobject.SetActive(true);
            SelectButton.SetActive(false);
            priceForColor = 600;
            PriceText.text = priceForColor.ToString();
        }
        else if (iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1 || iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 && iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1 || iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1 && iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1)
        {
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
            PriceGameobject.SetActive(false);
        }
        else if (iEyes>0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) != 1 || iHad>0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) != 1 || iBody>0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) != 1)
        {
            PriceGameobject.SetActive(true);
            SelectButton.SetActive(false);
            priceForColor = 300;
            PriceText.text = priceForColor.ToString();
        }
        else if (iEyes > 0 && PlayerPrefs.GetInt("ColorShopEyes" + iEyes.ToString()) == 1 || iHad > 0 && PlayerPrefs.GetInt("ColorShopHad" + iHad.ToString()) == 1 || iBody > 0 && PlayerPrefs.GetInt("ColorShopBody" + iBody.ToString()) == 1)
        {
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
            PriceGameobject.SetActive(false);
        }

        // Runs after the chain so it overrides it: with every index at 0 only worn colours are
        // shown and nothing can be bought or selected.
        if(iEyes==0 && iHad==0 && iBody==0)
        {
            SelectButton.SetActive(false);
            BuyButton.SetActive(false);
            PriceGameobject.SetActive(false);
        }

    }

    /// <summary>
    /// Steps right through the eye colours, wrapping from the last index to 0, and previews the
    /// colour on the material at once.
    /// </summary>
    public void RigthButEyes()
    {
        ButtonSound.Play();
        iEyes = iEyes + 1;
        if (iEyes >= ShopColorEyes.Length)
        {
            iEyes = 0;
        }
        Eyes.SetColor("_SpecColor", ShopColorEyes[iEyes]);
    }
    public void LeftButEyes()
    {
        ButtonSound.Play();
        // Stepping left from 0 wraps to the last index; with 10 colours it goes to 9.
        iEyes = iEyes - 1;
        if (iEyes < 0)
        {
            iEyes = ShopColorEyes.Length - 1;
            Eyes.SetColor("_SpecColor", ShopColorEyes[iEyes]);
        }
        else
        {
            Eyes.SetColor("_SpecColor", ShopColorEyes[iEyes]);
        }
    }

    /// <summary>
    /// Same stepping as the eye buttons, applied to Had through ShopColorHad and Material.color.
    /// </summary>
    public void RigthButHad()
    {
        ButtonSound.Play();
        iHad = iHad + 1;
        if (iHad >= ShopColorHad.Length)
        {
            iHad = 0;
        }
        Had.color = ShopColorHad[iHad];
    }
    public void LeftButHad()
    {
        ButtonSound.Play();
        iHad = iHad - 1;
        if (iHad < 0)
        {
            iHad = ShopColorHad.Length - 1;
            Had.color = ShopColorHad[iHad];
        }
        else
        {
            Had.color = ShopColorHad[iHad];
        }
    }

    /// <summary>
    /// Body steps through ShopColor, the array without a part suffix.
    /// </summary>
    public void RigthButBody()
    {
        ButtonSound.Play();
        iBody = iBody + 1;
        if (iBody >= ShopColor.Length)
        {
            iBody = 0;
        }
        Body.color = ShopColor[iBody];
    }
    public void LeftButBody()
    {
        ButtonSound.Play();
        iBody = iBody - 1;
        if (iBody < 0)
        {
            iBody = ShopColor.Length - 1;
            Body.color = ShopColor[iBody];
        }
        else
        {
            Body.color = ShopColor[iBody];
        }
    }
    /// <summary>
    /// Spends the price only when coins are strictly above it, then marks ownership for all three
    /// current indices at once, including any at 0; on the next frame Update sees them owned and
    /// shows Select.
    /// </summary>
    public void BuyBut()
    {
        ButtonSound.Play();
        if (PlayerPrefs.GetInt("MoneyPlayer") > priceForColor)
        {
            PriceGameobject.SetActive(false);
            PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") - priceForColor);
            PlayerPrefs.SetInt("ColorShopEyes" + iEyes.ToString(), 1);
            PlayerPrefs.SetInt("ColorShopHad" + iHad.ToString(), 1);
            PlayerPrefs.SetInt("ColorShopBody" + iBody.ToString(), 1);
            BuyButton.SetActive(false);
            SelectButton.SetActive(true);
        }
        

    }

    /// <summary>
    /// Makes the previewed colours the worn ones. OriginalIndex must run first: it reads the old
    /// saved index before SetInt replaces it and puts each array back in its first order, so the
    /// new index can then be swapped to 0 as Awake does.
    /// </summary>
    public void SelectBut()
    {
        ButtonSound.Play();
        PlayerPrefs.SetInt("EyesColorArray", OriginalIndex(ShopColorEyes, "EyesColorArray", iEyes));
        PlayerPrefs.SetInt("HadColorArray", OriginalIndex(ShopColorHad, "HadColorArray", iHad));
        PlayerPrefs.SetInt("BodyColorArray", OriginalIndex(ShopColor, "BodyColorArray", iBody));

        HelpColor = ShopColor[0];
        ShopColor[0] = ShopColor[PlayerPrefs.GetInt("BodyColorArray")];
        ShopColor[PlayerPrefs.GetInt("BodyColorArray")] = HelpColor;

        HelpColor = ShopColorEyes[0];
        ShopColorEyes[0] = ShopColorEyes[PlayerPrefs.GetInt("EyesColorArray")];
        ShopColorEyes[PlayerPrefs.GetInt("EyesColorArray")] = HelpColor;

        HelpColor = ShopColorHad[0];
        ShopColorHad[0] = ShopColorHad[PlayerPrefs.GetInt("HadColorArray")];
        ShopColorHad[PlayerPrefs.GetInt("HadColorArray")] = HelpColor;

        // Index 0 now holds the colour just selected, so resetting to 0 keeps the preview
        // unchanged and lets Update hide the shop buttons.
        iHad = 0;
        iEyes = 0;
        iBody = 0;

        SelectButton.SetActive(false);

        SelectSwitch = true;

        // PlayerPrefs stores only ints, floats and strings, so colours are saved as JSON strings,
        // and the statics are then filled from those strings.
        PlayerPrefs.SetString("HadColor", JsonUtility.ToJson(Had.color));
        PlayerPrefs.SetString("BodyColor", JsonUtility.ToJson(Body.color));
        PlayerPrefs.SetString("EyesColor", JsonUtility.ToJson(Eyes.GetColor("_SpecColor")));

        HadColor = JsonUtility.FromJson<Color>(PlayerPrefs.GetString("HadColor"));
        BodyColor = JsonUtility.FromJson<Color>(PlayerPrefs.GetString("BodyColor"));
        EyesColor = JsonUtility.FromJson<Color>(PlayerPrefs.GetString("EyesColor"));

        // Records that a selection has been made at least once.
        PlayerPrefs.SetString("FirstSelect", "true");
    }

    // Awake swaps the saved colour to index 0 of the colours in their first order, so the saved index
    // is taken in that order: this undoes the last swap and returns where index stands in it.
    int OriginalIndex(Color[] colors, string key, int index)
    {
        int saved = PlayerPrefs.GetInt(key);
        // Uses the shared HelpColor field as the swap buffer.
        HelpColor = colors[0];
        colors[0] = colors[saved];
        colors[saved] = HelpColor;
        // Example with saved 3: index 0 maps to 3, index 3 maps to 0, and index 5 stays 5.
        return index == 0 ? saved : index == saved ? 0 : index;
    }

    /// <summary>
    /// Wipes every PlayerPrefs key, including coins, ownership flags and saved selections.
    /// </summary>
    public void DelletAll()
    {
        PlayerPrefs.DeleteAll();
    }

}
