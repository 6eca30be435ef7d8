/*
 * Coin pickup. When the object named "Player" touches it, it plays the main camera's AudioSource
 * and adds 1 coin, or 2 when "Prem" is "true". It adds the same amount to both the run total and
 * the saved "MoneyPlayer", then hides the coin.
 */
using UnityEngine;

public class takeCoin : MonoBehaviour
{
    private GameObject DestroyPoint;
    private AudioSource CoinS;

    /// <summary>
    /// This total is static, so all coins share it.
    /// </summary>
    public static int MoneyForGame;

    void Start()
    {
        // Each coin's Start sets the shared total back to zero.
        MoneyForGame = 0;
        DestroyPoint = GameObject.Find("DestroyPoint");
        // Needs a camera tagged MainCamera that has an AudioSource.
        CoinS = Camera.main.GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D Player)
    {
        if (Player.gameObject.name == "Player")
        {
            CoinS.Play();
            if (PlayerPrefs.GetString("Prem") == "true")
            {
                MoneyForGame = MoneyForGame + 2;
                PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") + 2);
                gameObject.SetActive(false);
            }
            else
            {
                MoneyForGame++;
                PlayerPrefs.SetInt("MoneyPlayer", PlayerPrefs.GetInt("MoneyPlayer") + 1);
                gameObject.SetActive(false);
            }
        }

    }
    void Update()
    {
        if (transform.position.x < DestroyPoint.transform.position.x)
        {
            gameObject.SetActive(true);
        }
    }
}
