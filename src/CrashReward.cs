/*
 * Offers a rewarded video after a crash: if the rewardedVideo placement is ready it shows the ad,
 * and otherwise it shows an alert for one second. Only a fully watched ad sends CrashRewardPlayer
 * to the game manager object, while skipped and failed results are only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class CrashReward : MonoBehaviour {

    public GameObject gameManager;   
    public GameObject alert;
 
    public void ShowRewardedAd()
    {
        if(Advertisement.IsReady("rewardedVideo"))    
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            StartCoroutine(AdAlert());   
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                
                // A component on that object must have a CrashRewardPlayer method, such as the one
                // in GameScore; SendMessage reaches it even though it is private.
                gameManager.SendMessage("CrashRewardPlayer");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    IEnumerator AdAlert()
    {
        alert.SetActive(true);
        yield return new WaitForSeconds(1);
        alert.SetActive(false);
    }


}
