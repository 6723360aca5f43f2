/*
 * Wraps Unity's Social API for login, leaderboard and achievements. Both login methods
 * authenticate the local user and log their name, id and underage flag. On success, one reports
 * the saved "High Score" and then opens the leaderboard, and the other opens the achievements
 * screen. On failure, both flash alertConnection through AlertCor. Each numbered achievement
 * method reports full progress for a single id, and PlayerController calls several of them when
 * collisions happen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayServicesController : MonoBehaviour
{
	/// <summary>
	/// Shown only by AlertCor after a failed login and hidden again by it, so it should start
	/// inactive in the scene.
	/// </summary>
	public GameObject alertConnection; 

	private int score;

	public void GPGLoginLeaderBoard() // login method
	{
		// Read again on every login, so the report carries the best score saved so far; it is 0 if
		// nothing was ever saved.
		score = PlayerPrefs.GetInt("High Score", 0);
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				Debug.Log("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName +
						"\nUser ID: " + Social.localUser.id +
						"\nIsUnderage: " + Social.localUser.underage;
				Debug.Log(userInfo);
				// The leaderboard UI opens once the report has answered, so the board shows this
				// player's entry.
				ReportScore(score, "YOUR_LEADERBOARD_ID");
			}
			else
			{
				// The coroutine runs on this MonoBehaviour, so the alert only plays while this
				// object is active.
				StartCoroutine(AlertCor());   
			}
			
		});
	}

	public void GPGLoginAchievs() // login method
	{
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				Debug.Log("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName +
						"\nUser ID: " + Social.localUser.id +
						"\nIsUnderage: " + Social.localUser.underage;
				Debug.Log(userInfo);
				Social.ShowAchievementsUI();
			}
			else
			{
				StartCoroutine(AlertCor());   
			}
			
		});
	}

	/// <summary>
	/// The int high score widens to long here; the callback logs whether the report worked and then
	/// opens the leaderboard either way.
	/// </summary>
	private void ReportScore(long score, string leaderboardID)
	{
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
		Social.ReportScore(score, leaderboardID, success =>
		{
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			Social.ShowLeaderboardUI();
		});
	}

	public void AchievmentOne()
	{
		// Progress 100.0f unlocks the achievement in a single report, and the empty callback
		// discards the result.
		Social.ReportProgress("YOUR_ACHIEVEMENT_ONE_ID", 100.0f, success => { });
	}

	public void AchievmentTwo()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_TWO_ID", 100.0f, success => { });
	}	

	public void AchievmentThree()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_THREE_ID", 100.0f, success => { });
	}

	public void AchievmentFour()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_FOUR_ID", 100.0f, success => { });
	}

	public void AchievmentFive()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_FIVE_ID", 100.0f, success => { });
	}

	public void AchievmentSix()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_SIX_ID", 100.0f, success => { });
	}

	public void AchievmentSeven()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_SEVEN_ID", 100.0f, success => { });
	}

	public void AchievmentEight()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_EIGHT_ID", 100.0f, success => { });
	}

	public void AchievmentNine()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_NINE_ID", 100.0f, success => { });
	}

	public void AchievmentTen()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_TEN_ID", 100.0f, success => { });
	}

	public void Achievment11()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_11_ID", 100.0f, success => { });
	}

	public void Achievment12()
	{
		Social.ReportProgress("YOUR_ACHIEVEMENT_12_ID", 100.0f, success => { });
	}

	/// <summary>
	/// Waits 0.1 s, then keeps the alert visible for 0.5 s before hiding it.
	/// </summary>
	IEnumerator AlertCor()
	{
		yield return new WaitForSeconds(0.1f);
		alertConnection.SetActive(true);
		yield return new WaitForSeconds(0.5f);		
		alertConnection.SetActive(false);
	}
}
