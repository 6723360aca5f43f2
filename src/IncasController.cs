/*
 * Plays an idle animation, and on IncasExplosion switches to the explosion animation, spawns a
 * pooled explosion one unit below this object and parented to it, and plays the explosion sound
 * once. It then drops three pooled money pickups around the object at 0.5, 0.6 and 0.7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using Lean;
using UnityEngine;

public class IncasController : MonoBehaviour {

    public GameObject explosionPrefab;
    public GameObject moneyPrefab;

    public AudioClip explosionSound;
    public AudioSource _audio; 

    Animator _animator;

    // Use this for initialization
    void Start () {

        _animator = GetComponent<Animator>();

        _animator.Play(Animator.StringToHash("incasnorm"));
    }   

    public void IncasExplosion()
    {
        _animator.Play(Animator.StringToHash("incas"));

        GameObject boom = LeanPool.Spawn(explosionPrefab, transform.position - new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0));  
        
        // Parenting makes the explosion follow this object if it moves.
        boom.transform.parent = transform;                                    
                                                                                             
        _audio.PlayOneShot(explosionSound, 1.0F);

        StartCoroutine(SpawnMoney()); 
    }

    IEnumerator SpawnMoney()
    {
        yield return new WaitForSeconds(0.5f);

        // The offsets are subtracted, so (-0.5, 0.8) places the first coin 0.5 units right of and
        // 0.8 units below this object.
        LeanPool.Spawn(moneyPrefab, transform.position - new Vector3(-0.5f, 0.8f, 0), Quaternion.Euler(0, 0, 0));

        yield return new WaitForSeconds(0.1f);

        LeanPool.Spawn(moneyPrefab, transform.position - new Vector3(0.3f, 0.6f, 0), Quaternion.Euler(0, 0, 0));

        yield return new WaitForSeconds(0.1f);

        LeanPool.Spawn(moneyPrefab, transform.position - new Vector3(-0.3f, 0.5f, 0), Quaternion.Euler(0, 0, 0));
    }
}
