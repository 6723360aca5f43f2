/*
 * Activates Google Play Games as the Social platform on Awake before signing the user in, then
 * logs the profile or the failure.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class StartSetup : MonoBehaviour
{

	private void Awake() {
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate(success =>{
			if(success){
				Debug.Log("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName + 
					"\nUser ID: " + Social.localUser.id +
					"\nIsUnderage: " + Social.localUser.underage;
				Debug.Log (userInfo);
			}else{
				Debug.Log("Cant connect");
			}
		});
	}
}
