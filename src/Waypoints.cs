using UnityEngine;

/// <summary>
/// Inspector-filled list of routes, each running from a start transform to an end transform on a
/// target planet collider.
/// </summary>
public class Waypoints : MonoBehaviour {

	[System.Serializable]
	public struct way{
		public Transform StartPos;
		public Transform EndPos;
		public CircleCollider2D EndPlanet;

	}

	public way[] _waypoints;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
