/*
 * Drives the sequence from title screen to gameplay. Start resets globalSpeed to 1 and hides the
 * gameplay objects. StartIntro turns on spawnerA and shows the player and intro. StartGame plays a
 * timed sequence that turns on the game manager and the other spawners, and it disables the push
 * button so the sequence cannot be started a second time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public class StartController : MonoBehaviour
{

	public GameObject startCanvas,mainCanvas,introCanvas,crashCanvas,bg,player,incasCar,sayNice;
	public Animator _detAnimator;
	public GameObject gameManager;
	public GameObject spawner,spawnerA,spawnerB;
	public Button pushButton;
	public GameObject leftGuide,rightGuide;
	public GameObject _cam;


    void Start()
    {
        pushButton.interactable = true;
	PlayerController.globalSpeed = 1;
        player.SetActive(false);
        sayNice.SetActive(false);
        startCanvas.SetActive(true);
        mainCanvas.SetActive(false);
	introCanvas.SetActive(false);
	crashCanvas.SetActive(false);
	incasCar.SetActive(false);
	gameManager.SetActive(false);
	spawner.SetActive(false);
	spawnerA.SetActive(false);
	spawnerB.SetActive(false);
    }
 
    public void StartIntro()
    {
    	StartCoroutine(StartIntroCor());  	               
    }

    public void StartGame()
    {
    	StartCoroutine(StartGameCor());  
        pushButton.interactable = false;        
    }

    /// <summary>
    /// Loads the scene whose name the button passes: "shop", "about", or "main" for a new run.
    /// </summary>
    public void LoadScene(string sceneName)
    {
    	SceneManager.LoadScene(sceneName);
    }


    System.Collections.IEnumerator StartIntroCor()
    {
        // spawnerA is already running during the intro, 0.1 s before the player appears.
        spawnerA.SetActive(true);
	yield return new WaitForSeconds(0.1f);
        player.SetActive(true);
	incasCar.SetActive(true);
        startCanvas.SetActive(false);
	introCanvas.SetActive(true);
    }

      System.Collections.IEnumerator StartGameCor(){	
	// SendMessage calls Shake, BgSwitch and ActivateHeli by name, so the compiler does not catch a
	// rename of those methods on their receivers.
	_cam.SendMessage("Shake");
	yield return new WaitForSeconds(0.5f);
        _detAnimator.Play("detonatoroff"); 
	bg.SendMessage("BgSwitch");
	yield return new WaitForSeconds(1.0f);
        sayNice.SetActive(true);
	introCanvas.SetActive(false);


	yield return new WaitForSeconds(0.5f);
	// Gameplay starts 2 s after the push. The heli follows at 2.4 s, incasCar hides at 4.4 s, and
	// the guides hide at 7.4 s.
	mainCanvas.SetActive(true);
	gameManager.SetActive(true);
	spawner.SetActive(true);
	spawnerB.SetActive(true);
	yield return new WaitForSeconds(0.4f);
	spawner.SendMessage("ActivateHeli");
        sayNice.SetActive(false);
	yield return new WaitForSeconds(2.0f);	
	incasCar.SetActive(false);

	yield return new WaitForSeconds(3.0f);	
        leftGuide.SetActive(false);
        rightGuide.SetActive(false);
    }

}
