/*
 * Moves a pooled object upward at speed units per second and returns it to the pool once it passes
 * y = 20.
 */
using Lean;
using UnityEngine;

public class FlotingsMover : MonoBehaviour {

    private Rigidbody2D _rb;

    public int speed;
    private Vector2 velocity;

    private void Start()
    {
        _rb = GetComponent <Rigidbody2D>();

        velocity = new Vector2(0, speed);
    }

    private void OnEnable()
    {
        // Start runs only once, so re-enabled pool objects get their velocity again here.
        velocity = new Vector2(0, speed);
    }

    private void FixedUpdate()
    {
        _rb.MovePosition(_rb.position + velocity * Time.deltaTime);

        if (_rb.position.y > 20)
        {
            LeanPool.Despawn(gameObject, 0);   
        }
    }
}
