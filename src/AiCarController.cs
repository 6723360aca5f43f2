/*
 * Moves a pooled traffic car along the y axis with a kinematic Rigidbody2D, reading the shared
 * PlayerController.globalSpeed every frame: 1 restores its base speed, 2 doubles it, and 0 marks a
 * crash. After a crash a car that is not heading moves downward and stops one second later.
 * Heading cars move down at all times, while the others move up until the crash. Touching the
 * player while the first power-up flag is set spawns an explosion and returns the car to the pool,
 * and a car below y = -40 is also returned.
 */
using System.Collections;
using System.Collections.Generic; 
using Lean;
using UnityEngine;

public class AiCarController : MonoBehaviour {

    [Header("Settings:")]
    public float speed;

    public bool heading;

    public GameObject explosionPrefab;

    private Rigidbody2D _rb;
    private Vector2 velocity;
    private Vector2 _pos; 

    private bool afterCrash;

    private bool oneCor;
    private bool crashOnce;

    private float cashedSpeed;
    private float cashedSpeedIncr; 

    private void Awake()
    {
        oneCor = false;
        crashOnce = false;

        _rb = GetComponent<Rigidbody2D>();

        _rb.isKinematic = true;


        // Cached once from the inspector speed, so a speed of 5 gives 10 for globalSpeed 2 and
        // goes back to exactly 5 for globalSpeed 1.
        cashedSpeedIncr = speed * 2; 

        cashedSpeed = speed;


        velocity = new Vector2(0, -1 * speed);      
    }

    private void OnEnable()
    {
        // Pooled cars are re-enabled rather than created again, so the physics mode, direction and
        // one-shot flags are reset here.
        _rb.isKinematic = true;

        velocity = new Vector2(0, -1 * speed);

        crashOnce = false;
        oneCor = false;
    }

    private void Update()
    {
        if(PlayerController.globalSpeed == 0)    
        {
            afterCrash = true;

            // oneCor keeps StopCar from starting on every frame; only Awake and OnEnable clear it.
            if(!oneCor && !heading)
            {
                StartCoroutine(StopCar());
            }
        }
        if (PlayerController.globalSpeed == 1)
        {
            afterCrash = false;

            speed = cashedSpeed; 
        }
        if (PlayerController.globalSpeed == 2)
        {
            afterCrash = false;

            speed = cashedSpeedIncr; 
        }
        
        if(_rb.position.y < -40)   
        {
            LeanPool.Despawn(gameObject, 0);
        }
    }

    void OnCollisionEnter2D(Collision2D col)    
    {
        if(col.gameObject.tag == "Player" && PlayerController.globalPowerUpOne)   
        {
            // crashOnce prevents a second explosion from repeated contacts before the despawn
            // takes effect.
            if(!crashOnce)
            {
                StartCoroutine(AfterCrash());
            }
             
        }
    }

    private void FixedUpdate()
    {
        if(!heading)
        {
            if (!afterCrash)   
            {
                velocity = new Vector2(0, 1 * speed);       
                _rb.MovePosition(_rb.position + velocity * Time.fixedDeltaTime);
            }
            // After the crash the body is made non-kinematic and driven downward.
            if (afterCrash)
            {
                _rb.isKinematic = false;   

                velocity = new Vector2(0, -1 * speed);    
                _rb.MovePosition(_rb.position + velocity * Time.fixedDeltaTime);
            }
        }

        else if(heading)   
        {
            velocity = new Vector2(0, -1 * speed);        
            _rb.MovePosition(_rb.position + velocity * Time.fixedDeltaTime);
        }
    }

    IEnumerator StopCar()
    {
        oneCor = true;   

        yield return new WaitForSeconds(1);

        // The zero speed holds until globalSpeed becomes 1 or 2 again, which reload a cached
        // speed.
        speed = 0; 
    }

    IEnumerator AfterCrash()
    {
        crashOnce = true;

        _pos = _rb.position;

        LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x, _pos.y + 1, -6), Quaternion.Euler(0, 0, 0));

        LeanPool.Despawn(gameObject, 0);

        yield return new WaitForSeconds(0.1f);
    }
}
