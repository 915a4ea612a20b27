/*
 * Spins its object one full turn per second about the Z axis.
 */
using UnityEngine;

public class LoaderRotator : MonoBehaviour {
    private Transform _transform;
    void Start()
    {
        _transform = transform;
    }
	void Update () {
	    transform.Rotate(0,0, -360 * MyTime.DeltaTime);
	}
}
