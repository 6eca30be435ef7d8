/*
 * Builds the run's score from the player's speed and keeps the saved best score updated.
 */
using UnityEngine;
using UnityEngine.UI;


public class Score : MonoBehaviour
{
    public Text ScoreText;
    public Text BestScoreText;

    public static float MyScore;
    
    // Start is called before the first frame update
    void Start()
    {
        MyScore = 0f;
        ScoreText.text = "0";

        BestScoreText.text = "Best: " + PlayerPrefs.GetInt("BestScore").ToString();
    }

    // Update is called once per frame
    void Update()
    {
        ScoreText.text = Mathf.Round(MyScore).ToString();
       
        // The score grows by moveSpeed - 6 per second, which is 4 points per second at the
        // starting speed of 10. The text shows the value from the previous frame.
        MyScore = ((PlayerController.moveSpeed - 6f)) * Time.deltaTime + MyScore;

        if(MyScore > PlayerPrefs.GetInt("BestScore")) {
          PlayerPrefs.SetInt("BestScore", Mathf.RoundToInt(MyScore));
          
        }
        BestScoreText.text = "Best: " + PlayerPrefs.GetInt("BestScore").ToString();
    }
}
