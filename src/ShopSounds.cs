/*
 * Plays the shop click sound through one AudioSource, muted when the saved Volume setting is 1 and
 * at full volume when it is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ShopSounds : MonoBehaviour
{   	
  	public AudioClip clickSound;
	public AudioSource _uiSound;
	int volPref;
	void Start(){
  		volPref = PlayerPrefs.GetInt ("Volume");
		if(volPref == 0){
			_uiSound.volume = 1.0f;
		}

		if(volPref == 1){
			_uiSound.volume = 0.0f;
		}
	}

	public void ClickSound(){                 
      		_uiSound.PlayOneShot(clickSound, 1.0F);		
	}




}
