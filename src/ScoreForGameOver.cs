using UnityEngine;
using UnityEngine.UI;

public class ScoreForGameOver : MonoBehaviour
{
    public Text MyScoreText;
    public Text BestScoreText;

    public Text Money;
    public Text AllMoney;
    public GameObject PremiumButtonShop;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        MyScoreText.text = "Your Score: " + Mathf.Round(Score.MyScore).ToString();
        BestScoreText.text = "Best Score: " + PlayerPrefs.GetInt("BestScore").ToString();

        if(PlayerPrefs.GetString("Prem")=="true"){
            Destroy(PremiumButtonShop);
        }
        Money.text = "collected money: " + takeCoin.MoneyForGame.ToString();

    }
}
