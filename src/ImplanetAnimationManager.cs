/*
 * Holds an Animator and two strings; both public methods have empty bodies.
 */
using UnityEngine;

public class ImplanetAnimationManager : MonoBehaviour {
	public Animator _animator;

	public string PlayString;
	public string StopString;
	public void ImplanetPlay () {
	}
	public void ImplanetStop () {

	}
}
