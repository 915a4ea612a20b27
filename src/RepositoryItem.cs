using UnityEngine;

public class RepositoryItem : MonoBehaviour {
	/// <summary>
	/// Product id of the item this inventory slot represents.
	/// </summary>
	public int PRoductID;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
