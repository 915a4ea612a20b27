using UnityEngine;

/// <summary>
/// Hides its object on the first frame, letting it stay active in the editor while starting hidden
/// in play.
/// </summary>
public class Deactivator : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
