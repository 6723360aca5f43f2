/*
 * Returns this object to the Lean pool as soon as it collides with an object tagged Despawner.
 */
using Lean;
using UnityEngine;

public class Despawner : MonoBehaviour {

    private Collider2D otherCollider;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Despawner")
        {
            LeanPool.Despawn(gameObject, 0);
        }

    }
}
