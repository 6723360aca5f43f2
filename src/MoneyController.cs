/*
 * Tracks two amounts of money: the saved total shown on screen and a static runMoney for the
 * current run, which Awake resets to 0. Each pickup adds 10 to both and saves the total right
 * away.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyController : MonoBehaviour { 

    private int money; 
    public GameObject moneyTextObject;
    private Text moneyText;

    /// <summary>
    /// Static so other scripts read and change it without a reference, as GameScore does.
    /// </summary>
    static public int runMoney;

    // Use this for initialization
    void Awake () {

        runMoney = 0;

        money = PlayerPrefs.GetInt("Money");
        moneyText = moneyTextObject.GetComponent<Text>();
        moneyText.text = money.ToString();
    }
	
    public void MoneyPlusOne()
    {
        runMoney = runMoney + 10;

        money = money + 10;
        moneyText.text = money.ToString();
        PlayerPrefs.SetInt("Money", money);        
    }
}
