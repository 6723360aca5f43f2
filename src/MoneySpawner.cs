/*
 * Spawns pooled money in timed waves at spawnPositions while the shared globalSpeed allows it.
 * Update starts SpawnCor whenever no wave is running and spawning is on. A wave drops one coin on
 * a random lane, a second after a further wait, and half the time a fixed run of three more. A
 * globalSpeed of 0 turns spawning off and 1 turns it on; other values leave it unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using Lean;
using UnityEngine;

public class MoneySpawner : MonoBehaviour {

    public GameObject moneyPrefab;
    /// <summary>
    /// At least four entries are needed, because lane indices reach 3.
    /// </summary>
    public Vector3[] spawnPositions;      

    private bool spawnOnce;
    
    private int dice_Time;
    private int dice_Line; 

    private int _random;
    private int _random2;

    private bool canSpawn;

	// Use this for initialization
	void Start () {

        spawnOnce = false;

        canSpawn = true; 
    }

    // Disabling the object stops a running cycle, which would leave spawnOnce true forever.
    private void OnEnable()
    {
        spawnOnce = false;
    }

    private void Update()
    {
        if (PlayerController.globalSpeed == 0)
        {
         canSpawn = false;   
        }
        if (PlayerController.globalSpeed == 1)
        { 
            canSpawn = true;  
        }

        // A wave already running still finishes after canSpawn goes false.
        if (!spawnOnce && canSpawn)  
        {
            StartCoroutine(SpawnCor());
        }
    }

    IEnumerator SpawnCor()
    { 
        spawnOnce = true;

        // Integer ranges exclude the top value, so dice_Time is 1 or 2 seconds, dice_Line is 0 to
        // 3, and both extras are 0 or 1.
        dice_Time = Random.Range(1, 3);             
        dice_Line = Random.Range(0, 4);

        _random = Random.Range(0, 2);   
        _random2 = Random.Range(0, 2);  

        yield return new WaitForSeconds(dice_Time); 
        LeanPool.Spawn(moneyPrefab, spawnPositions[dice_Line], Quaternion.Euler(0, 0, 0));           
        // Example: dice_Time 2 and _random 1 spawn the second coin 5 seconds after the wave
        // starts.
        yield return new WaitForSeconds(dice_Time + _random); 

        dice_Line = Random.Range(0, 4);                                                              
        LeanPool.Spawn(moneyPrefab, spawnPositions[dice_Line], Quaternion.Euler(0, 0, 0));            

        if (_random2 == 0)                                                   
        {
            yield return new WaitForSeconds(1f);
            LeanPool.Spawn(moneyPrefab, spawnPositions[2], Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(0.8f);
            LeanPool.Spawn(moneyPrefab, spawnPositions[3], Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(0.8f); 
            LeanPool.Spawn(moneyPrefab, spawnPositions[0], Quaternion.Euler(0, 0, 0));
        }

        spawnOnce = false;
    }
}
