/*
 * Keeps the run score by adding one point per second through an InvokeRepeating tick, and after a
 * crash uses the same tick to show the final score and run money, save the last score and update
 * the high score. StopScore freezes the score, caches the run money and unlocks score
 * achievements. CrashRewardPlayer, reached by message from the rewarded ad, adds the run money to
 * the saved total again and animates the shown value doubling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameScore : MonoBehaviour {

    private bool scoring;  

    private bool canScore;
    private int score;
    private int highscore;

    public GameObject newhighscoreObject;
    public GameObject rewardButton; 

    public PlayServicesController _gpg; 

    public Text scoreText;
    public Text crashscoreText;
    public Text runmoneyText;

    private int runMoneyCash; 

    private int money; 

    public float duration = 2;


    // Use this for initialization
    void Start () {
        newhighscoreObject.SetActive(false);
        rewardButton.SetActive(true);

        // The flag is set just above, so the tick always starts; it runs for the object's life and
        // canScore picks which branch it takes.
        canScore = true;

        if (canScore)
        {
            InvokeRepeating("AddScore", 0, 1f);  
        }
    } 
    
    void AddScore()
    {
        if (canScore)
        {
            score = score + 1;
            scoreText.text = score.ToString();
        }
        else
        {
            // After StopScore, each tick rewrites the crash texts and saved scores. Once the reward
            // is paid, CountMoneyUi counts the run money up, so the tick leaves it alone.
            scoreText.text = score.ToString();            
            crashscoreText.text = score.ToString();

            if (rewardButton.activeSelf)
            {
                runMoneyCash = MoneyController.runMoney;      
                runmoneyText.text = MoneyController.runMoney.ToString();
            }

            // Written on every tick after the crash, so points added later by PlusTen still reach
            // the saved scores.
            PlayerPrefs.SetInt("Last Score", score);

            highscore = PlayerPrefs.GetInt("High Score");
            // Example: with a saved high of 120, a score of 150 saves 150 and shows the badge, and
            // the next tick reads 150 and changes nothing.
            if (highscore < score)
            {
                PlayerPrefs.SetInt("High Score", score);
                newhighscoreObject.SetActive(true);
            }
        }
    }

    public void StopScore()                              
    {
        canScore = false;
        // The reward pays this even when pressed before the next tick.
        runMoneyCash = MoneyController.runMoney;

        // The thresholds are strict: 100 points unlocks the first achievement, 500 the second and
        // 1000 the third.
        if (score > 99)
        {
            _gpg.AchievmentThree(); 
        }
        if (score > 499)
        {
            _gpg.AchievmentEight(); 
        }
        if (score > 999)
        {
            _gpg.AchievmentNine(); 
        }
    }

    public void StartScore()
    {
        canScore = true; 
    }
    public void PlusTen()  
    {
        score = score + 10;
    }

    void CrashRewardPlayer()
    {
        money = PlayerPrefs.GetInt("Money");   
        PlayerPrefs.SetInt("Money", money + runMoneyCash); 

        // Also doubles the static run money, so 30 becomes 60, the same target CountMoneyUi counts
        // to.
        MoneyController.runMoney = MoneyController.runMoney * 2; 

        StartCoroutine("CountMoneyUi"); 

        // Hiding the button also removes the way to claim the reward a second time.
        rewardButton.SetActive(false); 
    }

    IEnumerator CountMoneyUi()
    {
        // Counts from the cached run money up to twice that over duration seconds: 30 to 60 in 2 s
        // shows about 45 at the 1 s mark.
        var target = runMoneyCash *2;

        float timer = 0;

        while (timer < duration)
        {
            float progress = timer / duration; 
                                               
            float temp = ((int)Mathf.Lerp(runMoneyCash, target, progress));
            // The text is set after the frame yield, so each shown value is one frame late; the
            // line after the loop writes the exact target.
            yield return null;
            runmoneyText.text = temp.ToString();

            timer += Time.deltaTime;
        }
        runmoneyText.text = target.ToString();
    }
}
