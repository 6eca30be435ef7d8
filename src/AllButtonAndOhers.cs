/*
 * Drives the in-game pause, resume, game-over and scene-change buttons. Awake clears the freeze
 * flag it shares with PlayerController, Start reapplies the saved mixer volumes, and Update shows
 * the game-over menu once the player object is inactive. Pause and Resume switch Time.timeScale,
 * the static GameIsPaused flag and the swipe panel together.
 */
using UnityEngine;
using UnityEngine.Audio;
public class AllButtonAndOhers : MonoBehaviour
{

    public static bool GameIsPaused = false;
    public GameObject Player;
    public GameObject GameOverMenu;
    public GameObject pauseMenuUI;
    public GameObject SwapPanelController;
    public GameObject ButtonX2;


    //Sound in button
AudioSource ButtonSound;


//Sound seeting
[SerializeField] private AudioMixer audioMix;


void Awake() {
    PlayerController.freezeForPauseMenu = false;
    ButtonSound = GameObject.Find("ButtonSound"). GetComponent<AudioSource>();
}


 void Start()
    {
     audioMix.SetFloat("volumeMusic", PlayerPrefs.GetFloat("MusicV"));
     audioMix.SetFloat("volumeSFX", PlayerPrefs.GetFloat("SFXV"));

    }




    // Update is called once per frame
    void Update()
    {
         if(Player.active == false) {
            GameOverMenu.SetActive(true);
        }      

        
        
    }

    public void Resume() 
    {
        ButtonSound.Play();
        
        pauseMenuUI.SetActive(false);

        // Resume restores 0.8 rather than 1 while a freeze bonus is running, so time stays slowed
        // after unpausing.
        if(PlayerController.freezeForPauseMenu) {
            Time.timeScale = 0.8f;
        } 
        else {
            Time.timeScale = 1f;
        }
        
        GameIsPaused = false;
        SwapPanelController.SetActive(true);

    }

    public void Pause() 
    {
        ButtonSound.Play();

        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
        SwapPanelController.SetActive(false);
    }



public void MainMenu() 
{
    ButtonSound.Play();

        Time.timeScale =1f;
        LoadSceneGame.sceneID = 1;
        Application.LoadLevel("LoadGame");
    }



public void PlayAgain() 
{
     ButtonSound.Play();

    LoadSceneGame.sceneID = 2;
        Application.LoadLevel("LoadGame");

}

public void PremiumAkk() {
    ButtonSound.Play();

    // ScoreForGameOver reads this key and destroys its premium button once it is "true".
    PlayerPrefs.SetString("Prem", "true");
    ButtonX2.SetActive(false);

}

}
