/*
 * Drives the Animator on the parent object for a pooled car. It puts the Animator in the normal
 * state at start and on each re-enable, and switches it to the activated state when a collider
 * tagged Player enters this object's trigger.
 */
using UnityEngine;


public class Car13Controller : MonoBehaviour {


    private GameObject _dad;
    private Animator _animator;


	// Use this for initialization
	void Start ()
    {
        _dad = transform.parent.gameObject;    
        _animator = _dad.GetComponent<Animator>();

        _animator.Play(Animator.StringToHash("Car13normal"));
    }

    private void OnEnable()
    {
        _dad = transform.parent.gameObject;     
        _animator = _dad.GetComponent<Animator>();  

        _animator.Play(Animator.StringToHash("Car13normal"));  
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")   
        {
            _animator.Play(Animator.StringToHash("Car13activated"));   
        } 
        
    }
}
