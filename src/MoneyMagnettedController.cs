/*
 * Pulls a money pickup toward the object named Player while the third power-up flag is set. The
 * body turns non-kinematic and the TargetJoint2D target moves to the player's position every
 * frame. When the flag clears, the body goes back to kinematic.
 */
using UnityEngine;

public class MoneyMagnettedController : MonoBehaviour {

    private TargetJoint2D _joint;
    private GameObject _player;

    private Transform _playerTr;
    private Rigidbody2D _rb; 

    private void Awake()
    {       
        _rb = GetComponent<Rigidbody2D>();
        _rb.isKinematic = true; 

        // Found once in Awake, so an object named Player must exist when this pickup is created.
        _player = GameObject.Find("Player");
        _playerTr = _player.GetComponent<Transform>();
    }

    private void OnEnable()
    {
        _joint = GetComponent<TargetJoint2D>();
        _rb.isKinematic = true;
    }

    // Update is called once per frame
    void Update () {

        if (PlayerController.globalPowerUpThree)  
        {
            if (_rb.isKinematic)
            {
                _rb.isKinematic = false;
            }
            _joint.target = new Vector2(_playerTr.position.x, _playerTr.position.y);  
        }
        else if (!PlayerController.globalPowerUpThree)  
        {
            if (!_rb.isKinematic)
            {
                _rb.isKinematic = true;
            }
        }
    }
}
