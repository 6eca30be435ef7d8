/*
 * Applies saved or newly chosen player colours to three shared materials and copies them into
 * static fields for other scripts to read. Awake loads JSON colours from PlayerPrefs when
 * "FirstSelect" is "true", and again when ColorController.SelectSwitch is set. Start then takes
 * colours directly from ColorController's statics when SelectSwitch is set. The eye colour is kept
 * in the "_SpecColor" shader property, not in the main colour.
 */
using UnityEngine;

public class PlayerColor : MonoBehaviour
{
    public Material Eyes;
    public Material Had;
    public Material Body;

    public static Color HadColorGame;
    public static Color EyesColorGame;
    public static Color BodyColorGame;

    void Awake()
    {
        if (PlayerPrefs.GetString("FirstSelect") == "true")
        {
            Eyes.SetColor("_SpecColor", JsonUtility.FromJson<Color>(PlayerPrefs.GetString("EyesColor")));
            Had.color = JsonUtility.FromJson<Color>(PlayerPrefs.GetString("HadColor"));
            Body.color = JsonUtility.FromJson<Color>(PlayerPrefs.GetString("BodyColor"));





        }

        // These copies run even when nothing was loaded, so the statics always hold the materials'
        // current colours.
        HadColorGame = Had.color;
        EyesColorGame = Eyes.GetColor("_SpecColor");
        BodyColorGame = Body.color;


        if (ColorController.SelectSwitch == true)
        {
            Eyes.SetColor("_SpecColor", JsonUtility.FromJson<Color>(PlayerPrefs.GetString("EyesColor")));
            Had.color = JsonUtility.FromJson<Color>(PlayerPrefs.GetString("HadColor"));
            Body.color = JsonUtility.FromJson<Color>(PlayerPrefs.GetString("BodyColor"));
            HadColorGame = Had.color;
            EyesColorGame = Eyes.GetColor("_SpecColor");
            BodyColorGame = Body.color;
        }

    }

    void Start()
    {
        // Start copies the colours again before the ColorController branch, so the statics match
        // the materials at every step.
        HadColorGame = Had.color;
        EyesColorGame = Eyes.GetColor("_SpecColor");
        BodyColorGame = Body.color;

        if (ColorController.SelectSwitch == true)
        {
            Eyes.SetColor("_SpecColor", ColorController.EyesColor);
            Had.color = ColorController.HadColor;
            Body.color = ColorController.BodyColor;

            HadColorGame = Had.color;
            EyesColorGame = Eyes.GetColor("_SpecColor");
            BodyColorGame = Body.color;
        }





       

    }

    void Update()
    {

    }

    
}
