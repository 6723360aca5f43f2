/*
 * Spawns pooled cars two per wave, one at each spawn position, and pauses on
 * PlayerController.globalSpeed in the same way as SpawnerA.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class SpawnerB : MonoBehaviour
{
 
    public Vector3 spawnPosition1,spawnPosition2;
    public GameObject[] carPrefabs;
    private int dice_car1,dice_car2,dice_TimeB; 

    private bool spawnOnce;
    private int _random;
	
    public bool canSpawn;

    void Start()
    {
        spawnOnce = false;
	canSpawn = true;
    }
    /// <summary>
    /// Resets both flags because disabling the object stops any running wave.
    /// </summary>
    void OnEnable()
    {
        spawnOnce = false;
	canSpawn = true;
    }

    void Update()
    {
	if(PlayerController.globalSpeed == 0){
 	   canSpawn = false;		
	}

	if(PlayerController.globalSpeed == 1){
 	   canSpawn = true;		
	}
	

        if(!spawnOnce  && canSpawn){		

        	StartCoroutine(SpawnCor());

	}
     }

    System.Collections.IEnumerator SpawnCor()
    {
	spawnOnce = true;
	
  	// Picks cars 0 to 12 and a delay of 2 to 4 s; _random is always 3. For example, a delay of 3
  	// spawns cars at 3 s and 9 s.
  	dice_car1 = Random.Range(0, 13);
   	dice_car2 = Random.Range(0, 13);
	dice_TimeB = Random.Range(2, 5);


 	_random = Random.Range(3, 4);


        yield return new WaitForSeconds(dice_TimeB);
	Lean.LeanPool.Spawn(carPrefabs[dice_car1], spawnPosition1, Quaternion.Euler(0, 0, 0));
 

        yield return new WaitForSeconds(dice_TimeB + _random);
 
	Lean.LeanPool.Spawn(carPrefabs[dice_car2], spawnPosition2, Quaternion.Euler(0, 0, 0));
		
	spawnOnce = false;

    }

}
