/*
 * Spawns waves of pooled cars while PlayerController.globalSpeed allows it, and starts a new wave
 * as soon as the previous one has finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Lean;
 
public class SpawnerA : MonoBehaviour
{
 
    public Vector3 spawnPosition1,spawnPosition2;
    public GameObject[] carPrefabs;
    private int dice_car1,dice_car2,dice_Time; 
    public int dice_repeat;

    private bool spawnOnce;
    private int _random;
    private float _randomPos;
	
    public bool canSpawn;

    void Start()
    {
        spawnOnce = false;
	canSpawn = true;
    }

    // Disabling the object stops a running wave, which would leave spawnOnce true forever.
    void OnEnable()
    {
        spawnOnce = false;
    }

    void Update()
    {
	// A globalSpeed of 0 pauses new waves and 1 resumes them; any other value keeps the last
	// setting. A wave that is already running carries on.
	if(PlayerController.globalSpeed == 0){
 	   canSpawn = false;		
	}

	if(PlayerController.globalSpeed == 1){
 	   canSpawn = true;		
	}
	

        if(!spawnOnce && canSpawn){		

        	StartCoroutine(SpawnCor());

	}
     }

    System.Collections.IEnumerator SpawnCor()
    {
	spawnOnce = true;
	
  	// Integer Random.Range excludes its upper bound, so cars are 0 to 6, the delay is 1 or 2 s,
  	// repeat is 0 or 1, and the extra wait is 1 or 2 s.
  	dice_car1 = Random.Range(0, 7);
   	dice_car2 = Random.Range(0, 7);
	dice_Time = Random.Range(1, 3);

 	dice_repeat = Random.Range(0, 2);

 	_random = Random.Range(1, 3);
 	_randomPos = Random.Range(-0.3f, 0.3f);


        yield return new WaitForSeconds(dice_Time);
	LeanPool.Spawn(carPrefabs[dice_car1], spawnPosition1+new Vector3(_randomPos, 0, 0), Quaternion.Euler(0, 0, 0));
 

        // For example, with delay 2, extra 1 and repeat 0, cars appear at 2 s and 7 s. With repeat
        // 1, a second random car appears at 5 s at spawnPosition1 with no offset.
        yield return new WaitForSeconds(dice_Time + _random);
	if(dice_repeat == 0){
	
        		yield return new WaitForSeconds(dice_Time);
			LeanPool.Spawn(carPrefabs[dice_car2], spawnPosition2+new Vector3(_randomPos, 0, 0), Quaternion.Euler(0, 0, 0));
	}
	else if(dice_repeat == 1){	
			dice_car2 = Random.Range(0, 7);
			LeanPool.Spawn(carPrefabs[dice_car2], spawnPosition1, Quaternion.Euler(0, 0, 0));

	}
		
	spawnOnce = false;

    }

}
