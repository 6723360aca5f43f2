/*
 * Controls game audio through two AudioSources found by the scene object names "Audio Music Src"
 * and "Audio Sound Src". It follows the Volume PlayerPrefs key that ShopSounds also reads, where 0
 * means on at 0.7 and 1 means off. Start applies the saved value, and SoundOff and SoundOn save a
 * new one and swap which of the on and off buttons is visible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class SoundController : MonoBehaviour
{
  	AudioSource _audioM;
	AudioSource _audioS;
	GameObject _audioObjectM,_audioObjectS;
	public GameObject onBut,offBut;
	int volPref;
	void Start(){
		_audioObjectM = GameObject.Find("Audio Music Src");
		_audioM = _audioObjectM.GetComponent<AudioSource>();
		_audioObjectS = GameObject.Find("Audio Sound Src");
		_audioS = _audioObjectS.GetComponent<AudioSource>();
  		volPref = PlayerPrefs.GetInt ("Volume");
		if(volPref == 0){
			_audioM.volume = 0.7f;
			_audioS.volume = 0.7f;
			onBut.SetActive(true);
			offBut.SetActive(false);
		}

		if(volPref == 1){
			_audioM.volume = 0.0f;
			_audioS.volume = 0.0f;
			onBut.SetActive(false);
			offBut.SetActive(true);
		}
	}


	/// <summary>
	/// Finds both sources again rather than relying on the fields set in Start.
	/// </summary>
	public void SoundOff(){                 
		_audioObjectM = GameObject.Find("Audio Music Src");
		_audioM = _audioObjectM.GetComponent<AudioSource>();
		_audioObjectS = GameObject.Find("Audio Sound Src");
		_audioS = _audioObjectS.GetComponent<AudioSource>();
      		PlayerPrefs.SetInt ("Volume", 1);
		_audioM.volume = 0.0f;
      		_audioS.volume = 0.0f;
		onBut.SetActive(false);
		offBut.SetActive(true);
	}

	public void SoundOn(){                 
		_audioObjectM = GameObject.Find("Audio Music Src");
		_audioM = _audioObjectM.GetComponent<AudioSource>();
		_audioObjectS = GameObject.Find("Audio Sound Src");
		_audioS = _audioObjectS.GetComponent<AudioSource>();
      		_audioM.volume = 0.7f;
      		_audioS.volume = 0.7f;
      		onBut.SetActive(true);
      		offBut.SetActive(false);
      		PlayerPrefs.SetInt ("Volume", 0);
	}
}
