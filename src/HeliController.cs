/*
 * Runs a repeating helicopter attack once ActivateHeli is called. Each cycle waits 60 to 79
 * seconds, shows the helicopter, reports an achievement, fires projectiles from a fixed point two
 * seconds apart, plays the exit animation and hides it. heliIteration sets the volley: two shots
 * on the first pass, three on the second and four on every later pass. Update starts the coroutine
 * while canHeli is true, and the coroutine clears the flag first and sets it again at the end, so
 * only one cycle runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using Lean;
using UnityEngine;

public class HeliController : MonoBehaviour {
         
    public GameObject heliObject;
    public GameObject projectilePrefab;

    public PlayServicesController _gpg; 

    private int _random;

    private Animator _animator; 
     
    public bool canHeli;
    private int heliIteration;

	// Use this for initialization
	void Start () {
        heliObject.SetActive(false);
        canHeli = false;

        _animator = heliObject.GetComponent<Animator>();

        heliIteration = 0; 
    }

    private void Update()
    {
        if (canHeli)
        {             
            StartCoroutine(HeliCor());      
        } 
    }

    public void ActivateHeli()
    {
        canHeli = true; 
    }
 
    IEnumerator HeliCor()
    {         
        // Cleared before the first yield, so the next Update does not start a second cycle.
        canHeli = false;
        
        // Integer Random.Range excludes the upper bound, so this is 5 to 24 and the wait is 60 to
        // 79 seconds.
        _random = Random.Range(5, 25);
        yield return new WaitForSeconds(55 + _random);
        heliObject.SetActive(true); 
        yield return new WaitForSeconds(4);
        // The achievement is reported on every pass, four seconds after the helicopter appears.
        _gpg.AchievmentTwo(); 

        // Time on screen: 4 s plus 2 s per shot plus the 2 s exit, which is 10 s on the first
        // pass, 12 s on the second and 14 s after that.
        if (heliIteration == 0)  
        {
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            
            _animator.Play(Animator.StringToHash("heliexit"));
             
            yield return new WaitForSeconds(2);
        }
        else if (heliIteration == 1)
        {
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            
            _animator.Play(Animator.StringToHash("heliexit"));
            
            yield return new WaitForSeconds(2);
        }
        else if(heliIteration > 1)
        {
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            LeanPool.Spawn(projectilePrefab, new Vector3(-2.11f, 3.28f, -6), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);

            _animator.Play(Animator.StringToHash("heliexit"));

            yield return new WaitForSeconds(2);
        }

        // The counter goes up only after the volley, so the next cycle picks the longer branch.
        heliObject.SetActive(false);
        heliIteration++;        
        canHeli = true; 
    }
}
