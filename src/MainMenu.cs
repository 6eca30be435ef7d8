/*
 * Runs the main menu and shop screens. It applies the saved volumes, shows the saved money, slowly
 * spins the main camera, and opens or closes the settings, donate, exit and shop panels. Scene
 * changes set LoadSceneGame.sceneID and then load the "LoadGame" scene. Each button handler first
 * plays the shared ButtonSound that Start looks up.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Audio;

public class MainMenu : MonoBehaviour
{
    public Text Money;
    public GameObject MainButtonShop;
    public GameObject ColorButton;
    [SerializeField] GameObject BounusesMenu;

    [SerializeField] GameObject ExitMenu;


    public GameObject BackButton;





    //Setting
    [Header("Setting Elements")]
    [SerializeField] private AudioMixer audioMix;
    [SerializeField] GameObject SettingMenu;
    [SerializeField] Slider MusicSlider;
    [SerializeField] Slider SFXSlider;




    //Donate 
    [Header("DonateElements")]
    [SerializeField] GameObject DonatePanel;



Camera cam;

 AudioSource ButtonSound;
 GameObject NoAdsButton;

  void Awake() {
      NoAdsButton = GameObject.Find("NoAds");

      // MenuDonate writes this flag after a no_ads purchase, so the button stays removed on later
      // launches.
      if(PlayerPrefs.GetString("NoAds") == "true") {
            Destroy(NoAdsButton);
        }


  }



    // Start is called before the first frame update
    void Start()
    {
        audioMix.SetFloat("volumeMusic", PlayerPrefs.GetFloat("MusicV"));
     audioMix.SetFloat("volumeSFX", PlayerPrefs.GetFloat("SFXV"));
        ButtonSound = GameObject.Find("ButtonSound"). GetComponent<AudioSource>();
        cam = Camera.main;



       
    }

    // Update is called once per frame
    void Update()
    {
     // Multiplies the rotation by a small turn about the y axis each frame, scaled by frame time,
     // so the camera keeps panning.
     cam.transform.rotation *= new Quaternion(0,0.05f * Time.deltaTime,0,1);

     Money.text = PlayerPrefs.GetInt("MoneyPlayer").ToString();

    }

    //Donate
    public void OpenDonateMenu() {
        ButtonSound.Play();
        DonatePanel.SetActive(true);
    }

    public void ExitDonateMenu() {
        ButtonSound.Play();
        DonatePanel.SetActive(false);
    }




    public void ExitGame() {
        ButtonSound.Play();
        Application.Quit();
    }

    public void ExitExiMenu() {
        ButtonSound.Play();
        ExitMenu.SetActive(false);
    }



    //Setting
    public void OpenSeeting() {
        ButtonSound.Play();

        // Sliders are synced to the saved values before the panel is shown; missing keys read as
        // 0.
        MusicSlider.value = PlayerPrefs.GetFloat("MusicV");
        SFXSlider.value = PlayerPrefs.GetFloat("SFXV");
        SettingMenu.SetActive(true);
    }

    public void ExitSeeting() {
        ButtonSound.Play();

        SettingMenu.SetActive(false);
    }



    /// <summary>
    /// Saves the volume first and then pushes the stored value to the mixer's exposed parameter, so
    /// Start here and in AllButtonAndOhers can reapply it on later loads.
    /// </summary>
    public void SetValumeMusic(float volumeMusic) {
        PlayerPrefs.SetFloat("MusicV", volumeMusic);
         audioMix.SetFloat("volumeMusic", PlayerPrefs.GetFloat("MusicV"));
     }

     
    public void SetValumeSFX(float volumeSFX) {
        PlayerPrefs.SetFloat("SFXV", volumeSFX);
        audioMix.SetFloat("volumeSFX", PlayerPrefs.GetFloat("SFXV"));
     }
     //Setting End









    public void BunusesMenu() {
        ButtonSound.Play();

        MainButtonShop.SetActive(false);
        BounusesMenu.SetActive(true);

    }
    public void StartGame() {

        ButtonSound.Play();

         LoadSceneGame.sceneID = 2;
        Application.LoadLevel("LoadGame");
    }
    

   public void Shop() {
      ButtonSound.Play();

        LoadSceneGame.sceneID = 4;
        Application.LoadLevel("LoadGame");
   }




   public void BackToMenu() {
        ButtonSound.Play();

       // The checks run in order. From the main shop buttons, it reloads scene 1 through LoadGame.
       // From the color or bonuses panel, it hides that panel and shows the main shop buttons. If
       // none of them is active, nothing happens.
       if(MainButtonShop.active) {
        LoadSceneGame.sceneID = 1;
        Application.LoadLevel("LoadGame");
       }
       else if(ColorButton.active) {
           ColorButton.SetActive(false);
           MainButtonShop.SetActive(true);

       }
       else if(BounusesMenu.active) {
           MainButtonShop.SetActive(true);
           BounusesMenu.SetActive(false);
       }
   }

public void ColorShop() {
     ButtonSound.Play();

        MainButtonShop.SetActive(false);
        ColorButton.SetActive(true);
}



    
}
