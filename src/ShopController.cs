/*
 * Runs the car shop. Every purchase, selection and balance lives in PlayerPrefs, and each button
 * handler writes its keys there and then calls ReloadInterface, which rereads them all and sets
 * which buy, take and in-use buttons are visible. Money is stored under "Money", ownership under
 * "Car 0" to "Car 8" as 0 or 1, and the selected car under "Car Type" as 0 to 8, where 8 is the
 * premium car. When the balance read back differs from the one held before, ReloadInterface starts
 * CountMoneyUi to animate the label between the two.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
 
 
public class ShopController : MonoBehaviour
{  
	int carType;
	/// <summary>
	/// Copies of the Car N ownership flags, refreshed on every ReloadInterface, where 1 means
	/// owned.
	/// </summary>
	int car0,car1,car2,car3,car4,car5,car6,car7,car8,premium;
	/// <summary>
	/// Car 8 uses premiumButtons in three slots: 0 when selected, 1 when owned but not selected, 2
	/// when not owned.
	/// </summary>
	public GameObject[] premiumButtons;
        public GameObject[] buyButtons,takeButtons,usedButtons;
	public Text moneyText;
        /// <summary>
        /// buyButtonsBut[i] is made interactable or not according to whether money reaches car i's
        /// price.
        /// </summary>
        public Button[] buyButtonsBut;
	/// <summary>
	/// money is the balance last read from PlayerPrefs, and cashedMoney keeps the previous one so
	/// CountMoneyUi has a start value.
	/// </summary>
	int money,cashedMoney;
	/// <summary>
	/// Seconds CountMoneyUi takes to move the label to the new balance.
	/// </summary>
	public float duration = 2f;
 
	/// <summary>
	/// Car 0 is marked owned on every shop load, so after AllReset clears it, it comes back as
	/// owned next time. cashedMoney equals money here, so the first ReloadInterface starts no count
	/// animation.
	/// </summary>
	void Start()
	{
		premium = PlayerPrefs.GetInt("Premium");
		money = PlayerPrefs.GetInt("Money");	
		cashedMoney = money;
		moneyText.text = "" + money;
            	PlayerPrefs.SetInt("Car 0", 1);
            	ReloadInterface();
	}



 	/// <summary>
 	/// The Set methods store only the selected index under Car Type and then refresh. SetGold below
 	/// stores 8, the premium car.
 	/// </summary>
 	public void SetZero(){                 
            	PlayerPrefs.SetInt("Car Type", 0);
            	ReloadInterface();		
	}	
	public void SetOne(){                 
            	PlayerPrefs.SetInt("Car Type", 1);
            	ReloadInterface();		
	}




	public void SetTwo(){                 
            	PlayerPrefs.SetInt("Car Type", 2);
            	ReloadInterface();		
	}
	/// <summary>
	/// The Buy methods subtract a fixed price from the held balance and mark the car owned. The
	/// price has to match that car's threshold in ReloadInterface (2000 for car 1), because that
	/// threshold decides whether the buy button is interactable. For example, 55000 becomes 53000,
	/// and the label counts down over duration.
	/// </summary>
	public void BuyOne(){                 
            	PlayerPrefs.SetInt("Money", (money-2000));
            	PlayerPrefs.SetInt("Car 1", 1);
            	ReloadInterface();		
	}

	public void SetThree(){                 
            	PlayerPrefs.SetInt("Car Type", 3);
            	ReloadInterface();		
	}
	/// <summary>
	/// 5000, matching the car 2 threshold in ReloadInterface.
	/// </summary>
	public void BuyTwo(){                 
            	PlayerPrefs.SetInt("Money", (money-5000));
            	PlayerPrefs.SetInt("Car 2", 1);
            	ReloadInterface();		
	}


	public void SetFour(){                 
            	PlayerPrefs.SetInt("Car Type", 4);
            	ReloadInterface();		
	}
	/// <summary>
	/// 8000, matching the car 3 threshold.
	/// </summary>
	public void BuyThree(){                 
            	PlayerPrefs.SetInt("Money", (money-8000));
            	PlayerPrefs.SetInt("Car 3", 1);
            	ReloadInterface();		
	}
	public void SetFive(){                 
            	PlayerPrefs.SetInt("Car Type", 5);
            	ReloadInterface();		
	}
	/// <summary>
	/// 12000, matching the car 4 threshold.
	/// </summary>
	public void BuyFour(){                 
            	PlayerPrefs.SetInt("Money", (money-12000));
            	PlayerPrefs.SetInt("Car 4", 1);
            	ReloadInterface();		
	}
	public void SetSix(){                 
            	PlayerPrefs.SetInt("Car Type", 6);
            	ReloadInterface();		
	}
	/// <summary>
	/// 13000, matching the car 5 threshold.
	/// </summary>
	public void BuyFive(){                 
            	PlayerPrefs.SetInt("Money", (money-13000));
            	PlayerPrefs.SetInt("Car 5", 1);
            	ReloadInterface();		
	}
	public void SetSeven(){                 
            	PlayerPrefs.SetInt("Car Type", 7);
            	ReloadInterface();		
	}
	/// <summary>
	/// 14000, matching the car 6 threshold.
	/// </summary>
	public void BuySix(){                 
            	PlayerPrefs.SetInt("Money", (money-14000));
            	PlayerPrefs.SetInt("Car 6", 1);
            	ReloadInterface();		
	}
	public void SetGold(){                 
            	PlayerPrefs.SetInt("Car Type", 8);
            	ReloadInterface();		
	}
	/// <summary>
	/// Same 14000 price as car 6, matching the car 7 threshold.
	/// </summary>
	public void BuySeven(){                 
            	PlayerPrefs.SetInt("Money", (money-14000));
            	PlayerPrefs.SetInt("Car 7", 1);
            	ReloadInterface();		
	}

	/// <summary>
	/// Unlocks car 8 by setting Premium and Car 8 without touching Money, so no count animation
	/// runs.
	/// </summary>
	public void BuyPremium(){                 
            	PlayerPrefs.SetInt("Premium", 1);
            	PlayerPrefs.SetInt("Car 8", 1);
            	ReloadInterface();		
	}

	public void BackToMenu(){                 
            	SceneManager.LoadScene("main");		
	}
 
	/// <summary>
	/// Restores a fresh profile: nothing owned, car 0 selected, premium cleared and 55000 money.
	/// The money change animates from the old balance.
	/// </summary>
	public void AllReset(){                 
            	PlayerPrefs.SetInt("Car Type", 0);
            	PlayerPrefs.SetInt("Car 0", 0);
            	PlayerPrefs.SetInt("Car 1", 0);
            	PlayerPrefs.SetInt("Car 2", 0);
            	PlayerPrefs.SetInt("Car 3", 0);
            	PlayerPrefs.SetInt("Car 4", 0);
            	PlayerPrefs.SetInt("Car 5", 0);
            	PlayerPrefs.SetInt("Car 6", 0);
            	PlayerPrefs.SetInt("Car 7", 0);
            	PlayerPrefs.SetInt("Car 8", 0);
            	PlayerPrefs.SetInt("Premium", 0);
            	PlayerPrefs.SetInt("Money", 55000);
            	ReloadInterface();		
	}

	/// <summary>
	/// Call this after any PlayerPrefs write to bring the fields and buttons back in line. The
	/// order matters: cashedMoney has to take the old balance before money is reread, or the
	/// animation would have no start value.
	/// </summary>
	public void ReloadInterface(){
		cashedMoney = money;
		money = PlayerPrefs.GetInt("Money");

		carType = PlayerPrefs.GetInt("Car Type");
		if(cashedMoney != money){
			StartCoroutine( "CountMoneyUi" );
		}
		car0 = PlayerPrefs.GetInt("Car 0");
		car1 = PlayerPrefs.GetInt("Car 1");
		car2 = PlayerPrefs.GetInt("Car 2");
		car3 = PlayerPrefs.GetInt("Car 3");
		car4 = PlayerPrefs.GetInt("Car 4");
		car5 = PlayerPrefs.GetInt("Car 5");
		car6 = PlayerPrefs.GetInt("Car 6");
		car7 = PlayerPrefs.GetInt("Car 7");
		car8 = PlayerPrefs.GetInt("Car 8");
		// All in-use markers are hidden first so that a previously selected car loses its marker.
		// The branch below then shows the marker only for the current selection and hides that
		// car's take and buy buttons.
		usedButtons[0].SetActive(false);
		usedButtons[1].SetActive(false);
		usedButtons[2].SetActive(false);
		usedButtons[3].SetActive(false);
		usedButtons[4].SetActive(false);
		usedButtons[5].SetActive(false);
		usedButtons[6].SetActive(false);
		usedButtons[7].SetActive(false);
		premiumButtons[0].SetActive(false);
		if(carType == 0){
			usedButtons[0].SetActive(true);
			takeButtons[0].SetActive(false);
			buyButtons[0].SetActive(false);
		}
		else if(carType == 1){
			usedButtons[1].SetActive(true);
			takeButtons[1].SetActive(false);
			buyButtons[1].SetActive(false);
		}
		else if(carType == 2){
			usedButtons[2].SetActive(true);
			takeButtons[2].SetActive(false);
			buyButtons[2].SetActive(false);
		}
		else if(carType == 3){
			usedButtons[3].SetActive(true);
			takeButtons[3].SetActive(false);
			buyButtons[3].SetActive(false);
		}
		else if(carType == 4){
			usedButtons[4].SetActive(true);
			takeButtons[4].SetActive(false);
			buyButtons[4].SetActive(false);
		}
		else if(carType == 5){
			usedButtons[5].SetActive(true);
			takeButtons[5].SetActive(false);
			buyButtons[5].SetActive(false);
		}
		else if(carType == 6){
			usedButtons[6].SetActive(true);
			takeButtons[6].SetActive(false);
			buyButtons[6].SetActive(false);
		}
		else if(carType == 7){
			usedButtons[7].SetActive(true);
			takeButtons[7].SetActive(false);
			buyButtons[7].SetActive(false);
		}
		else if(carType == 8){
			premiumButtons[0].SetActive(true);
			premiumButtons[1].SetActive(false);
			premiumButtons[2].SetActive(false);
		}
    
		// Car 0 has no price, so while unowned and not selected it still shows take rather than
		// buy. If money is negative, neither branch runs.
		if(car0==0 && money>=0 && carType!=0){
			takeButtons[0].SetActive(true);
			buyButtons[0].SetActive(false);
		}
		else if( car0==1 && carType!=0){
            		takeButtons[0].SetActive(true);
			buyButtons[0].SetActive(false);
		}
    

		// Cars 1 to 7 follow one pattern. An unowned car shows its buy button, interactable only
		// once money reaches the price (1999 disables it, 2000 enables it). An owned car that is
		// not selected shows take. An owned, selected car matches neither branch, so the state set
		// by the selection block above stays.
		if(car1==0){
			if(money>=2000){
				takeButtons[1].SetActive(false);
    		    		buyButtons[1].SetActive(true);
                		buyButtonsBut[1].interactable= true;
            		}
            		else if(money<2000){
               			takeButtons[1].SetActive(false);
            	    		buyButtons[1].SetActive(true);
 	               		buyButtonsBut[1].interactable= false;
            		}
        	}
        	else if( car1==1 && carType!=1){
			takeButtons[1].SetActive(true);
			buyButtons[1].SetActive(false);
        	}
    

		if(car2==0){
            		if(money>=5000){
		    		takeButtons[2].SetActive(false);
    		    		buyButtons[2].SetActive(true);
   		     		buyButtonsBut[2].interactable= true;
            		}
            		else if(money<5000){
               			takeButtons[2].SetActive(false);
               			buyButtons[2].SetActive(true);
   		     		buyButtonsBut[2].interactable= false;
            		}
        	}
        	else if( car2==1 && carType!=2){
	    		takeButtons[2].SetActive(true);
    	    		buyButtons[2].SetActive(false);
        	}
    
		if(car3==0){
            		if(money>=8000){
		    		takeButtons[3].SetActive(false);
    		    		buyButtons[3].SetActive(true);
   		     		buyButtonsBut[3].interactable= true;
            		}
            		else if(money<8000){
               			takeButtons[3].SetActive(false);
                		buyButtons[3].SetActive(true);
  		      		buyButtonsBut[3].interactable= false;
            		}
        	}
        	else if( car3==1 && carType!=3){
		    	takeButtons[3].SetActive(true);
    	    		buyButtons[3].SetActive(false);
        	}
    
		if(car4==0){
           		if(money>=12000){
		    		takeButtons[4].SetActive(false);
    		    		buyButtons[4].SetActive(true);
   		     		buyButtonsBut[4].interactable= true;
            		}
            		else if(money<12000){
               			takeButtons[4].SetActive(false);
                		buyButtons[4].SetActive(true);
   		     		buyButtonsBut[4].interactable= false;
            		}
        	}
		else if(car4==1 && carType!=4){		
		    	takeButtons[4].SetActive(true);
    	    		buyButtons[4].SetActive(false);
        	}
    

		if(car5==0){
            		if(money>=13000){
                		takeButtons[5].SetActive(false);
    		    		buyButtons[5].SetActive(true);
   		     		buyButtonsBut[5].interactable= true;
            		}
            		else if(money<13000){
               			takeButtons[5].SetActive(false);
               			buyButtons[5].SetActive(true);
   		     		buyButtonsBut[5].interactable= false;
            		}
        	}
        	else if( car5==1 && carType!=5){
		    	takeButtons[5].SetActive(true);
    	    		buyButtons[5].SetActive(false);
        	}
    

		if(car6==0){
           		if(money>=14000){
		    		takeButtons[6].SetActive(false);
    		    		buyButtons[6].SetActive(true);
   		     		buyButtonsBut[6].interactable= true;
            		}
            		else if(money<14000){
                		takeButtons[6].SetActive(false);
                		buyButtons[6].SetActive(true);
   		     		buyButtonsBut[6].interactable= false;
            		}
        	}
        	else if( car6==1 && carType!=6){
		    	takeButtons[6].SetActive(true);
    	    		buyButtons[6].SetActive(false);
        	}
    

		// Same 14000 threshold as car 6, matching BuySeven.
		if(car7==0){
            		if(money>=14000){
		    		takeButtons[7].SetActive(false);
    		    		buyButtons[7].SetActive(true);
   		     		buyButtonsBut[7].interactable= true;
            		}
            		else if(money<14000){
                		takeButtons[7].SetActive(false);
                		buyButtons[7].SetActive(true);
   		     		buyButtonsBut[7].interactable= false;
            		}
        	}
        	else if( car7==1 && carType!=7){
		    	takeButtons[7].SetActive(true);
    	    		buyButtons[7].SetActive(false);
        	}
    

		// Car 8 has no money check. When it is owned and selected, neither branch runs, so slot 0
		// stays as the selection block set it.
		if(car8==0){
			premiumButtons[0].SetActive(false);
		    	premiumButtons[1].SetActive(false);
        		premiumButtons[2].SetActive(true);
        	}
        	else if( car8==1 && carType!=8){
			premiumButtons[0].SetActive(false);
		    	premiumButtons[1].SetActive(true);
        		premiumButtons[2].SetActive(false);
        	}
    
    
	}
	/// <summary>
	/// Adds 200 to the balance (1000 becomes 1200), and the refresh counts the label upward.
	/// </summary>
	public void RewardPlayer(){
		PlayerPrefs.SetInt("Money",money+200);
		ReloadInterface();	
	}


  /// <summary>
  /// ReloadInterface starts this by name, so the string there has to match this method's name. It
  /// reads cashedMoney and money on each pass, so a refresh during a count moves both endpoints.
  /// </summary>
  IEnumerator CountMoneyUi()
  {
    for( float timer = 0; timer < duration; timer += Time.deltaTime )
    {
      // The count reaches the new value over duration. Going from 1000 to 3000 in 2 s, it shows
      // 2000 at 1 s. The int cast drops fractions, so the label ends on the new value below.
      float progress = timer / duration;
      float temp = (int)Mathf.Lerp(cashedMoney, money, progress);

      yield return null;
      moneyText.text = "" + temp;
    }
    // Sets the exact balance after the loop, since the last value inside the loop comes from a
    // progress below 1.
    moneyText.text = "" + money;
  }

}
