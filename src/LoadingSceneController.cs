/*
 * Sets a 60 fps target with anti-aliasing off, then loads the main scene in the background and
 * holds its activation for at least three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSceneController : MonoBehaviour {

    private void Awake()
    {
        Application.targetFrameRate = 60;
        QualitySettings.antiAliasing = 0;
    }

    // Use this for initialization
    void Start () {
        StartCoroutine("LoadMainScene");
    }
	
    IEnumerator LoadMainScene()
    {
        AsyncOperation ao = SceneManager.LoadSceneAsync("main");
        ao.allowSceneActivation = false;
        yield return new WaitForSeconds(3);
        while (!ao.isDone)
        {
            // While activation is held, Unity stops reporting progress at 0.9, so activation is
            // allowed at that point; isDone becomes true only after activation.
            if(ao.progress >= 0.9f)
            {
                ao.allowSceneActivation = true; 
            }
            yield return null;  
        }
    }
}
