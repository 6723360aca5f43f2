/*
 * Plays the normal camera animation at start and switches to the shake animation whenever Shake is
 * called.
 */
using UnityEngine;

public class CameraController : MonoBehaviour

{
    private Animator _animator; 

    void Start()
    {
        _animator = GetComponent<Animator>();

        _animator.Play(Animator.StringToHash("cameranorm"));
    }

    public void Shake()
    {
        _animator.Play(Animator.StringToHash("camerashake"));
    }
}
