/*
 * Runs the blocks in the three lanes. Each costs the player a life on contact and is moved ahead
 * once it passes "DestroyPoint". When lives reach zero, it vibrates the device, counts the game
 * over in PlayerPrefs, may show an ad and hides the player. Recycling places each block after its
 * lane's last block in LastPlatformControl.LastPlatforms and turns its coins back on.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PoolingBlock : MonoBehaviour
{
    private GameObject PlatformsDestroy;
    GameObject Player;

    [SerializeField]
    GameObject[] Coin;

    LastPlatformControl lastPlatform;

    [Header("AdsComponets")]
    string store_id = "YOUR_STORE_ID";
    string video_ad = "video";
    string rewarded_video_ad = "rewardedVideo";






    /// <summary>
    /// The lookups run in Awake so they are ready before any trigger or Update.
    /// </summary>
    void Awake()
    {
        Player = GameObject.Find("Player");
        PlatformsDestroy = GameObject.Find("DestroyPoint");
        lastPlatform = FindObjectOfType<LastPlatformControl>();




    }

    void Start()
    {




        Advertisement.Initialize("YOUR_ADS_GAME_ID");


    }

    void OnTriggerEnter2D(Collider2D playercol)
    {



        if (playercol.gameObject.name == "Player")
        {

            // Lives are a static on PlayerController. The check is for exactly zero, so only the
            // hit that brings lives to 0 runs the game-over steps.
            PlayerController.life--;

            if (PlayerController.life == 0)
            {

                Time.timeScale = 1;
                Handheld.Vibrate();
                PlayerPrefs.SetInt("GameOverInti", PlayerPrefs.GetInt("GameOverInti") + 1);


                // With the counter saved above, an ad shows on every third game over (counts 3, 6,
                // 9 and so on). It also needs an ad to be ready and "NoAds" not to be "true".
                if (Advertisement.IsReady() && PlayerPrefs.GetInt("GameOverInti") % 3 == 0 && PlayerPrefs.GetString("NoAds") != "true")
                {

                    Advertisement.Show();

                }

                // The player was found by name in Awake; here it is hidden rather than destroyed.
                Player.SetActive(false);
            }









        }

    }

    void Update()
    {
        if (gameObject.transform.position.x < PlatformsDestroy.transform.position.x)
        {
            // The lane is chosen by exact height, 2, 6 or 10, matching indexes 0, 1 and 2. The new
            // x is 20 to 25 past the lane's last block; for example, a last block at 60 gives
            // 80–85.
            if (gameObject.transform.position.y == 2)
            {
                transform.position = new Vector3(lastPlatform.LastPlatforms[0].transform.position.x + UnityEngine.Random.Range(20f, 25f), transform.position.y, transform.position.z);

                // Storing this block as the lane's last makes the next recycled block follow it.
                lastPlatform.LastPlatforms[0] = gameObject;
            }
            else if (gameObject.transform.position.y == 6)
            {
                transform.position = new Vector3(lastPlatform.LastPlatforms[1].transform.position.x + UnityEngine.Random.Range(20f, 25f), transform.position.y, transform.position.z);
                lastPlatform.LastPlatforms[1] = gameObject;
            }
            else if (gameObject.transform.position.y == 10)
            {
                transform.position = new Vector3(lastPlatform.LastPlatforms[2].transform.position.x + UnityEngine.Random.Range(20f, 25f), transform.position.y, transform.position.z);
                lastPlatform.LastPlatforms[2] = gameObject;
            }
            // Each recycle turns back on every coin in the array, including those takeCoin hid on
            // pickup.
            foreach (GameObject c in Coin)
            {
                c.SetActive(true);
            }




        }
    }
}
