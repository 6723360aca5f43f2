/*
 * Drops a short burst of four pooled wood objects just below this body, each made a child of this
 * object, and ignores new requests while a burst is running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class SpawnWood : MonoBehaviour
{
 
    public GameObject wood;
    private Rigidbody2D _rb;
    private Vector2 _pos;

    private bool spawnOnce;
 
    void Start()
    {
        _rb = GetComponent<Rigidbody2D>();
	spawnOnce = false;
    }
 
    void Wood()
    {
	 if(!spawnOnce){		
        	StartCoroutine(WoodCor());

	}
    }

    System.Collections.IEnumerator WoodCor()
    {
	spawnOnce = true;
        // The position is read once, so all four pieces use the starting spot even if the body
        // moves. The x position alternates by ±0.001, and the pieces appear at 0, 0.1, 0.3 and 0.4
        // s, after which spawnOnce clears.
        _pos = _rb.position;
	float _r = 0.001f;
        GameObject newWood1=Lean.LeanPool.Spawn(wood, new Vector3(_pos.x - _r, _pos.y -1 , -6), Quaternion.Euler(0, 0, 0));

	newWood1.transform.parent = this.gameObject.transform;


        yield return new WaitForSeconds(0.1f);


	 GameObject newWood2=Lean.LeanPool.Spawn(wood, new Vector3(_pos.x + _r, _pos.y -1 , -6), Quaternion.Euler(0, 0, 0));
	newWood2.transform.parent = this.gameObject.transform;
        yield return new WaitForSeconds(0.2f);


	 GameObject newWood3=Lean.LeanPool.Spawn(wood, new Vector3(_pos.x - _r, _pos.y -1 , -6), Quaternion.Euler(0, 0, 0));
	newWood3.transform.parent = this.gameObject.transform;
        yield return new WaitForSeconds(0.1f);
	 GameObject newWood4=Lean.LeanPool.Spawn(wood, new Vector3(_pos.x + _r, _pos.y -1 , -6), Quaternion.Euler(0, 0, 0));
	newWood4.transform.parent = this.gameObject.transform;

	spawnOnce = false;
    }
}
