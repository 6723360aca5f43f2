/*
 * Hides the assigned reward effect object whenever something calls SwitchOff.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class RewardEffectDisabler : MonoBehaviour {
	public GameObject rewardEffect;	
	public void SwitchOff(){                 
        	rewardEffect.SetActive(false);	
	}
}
