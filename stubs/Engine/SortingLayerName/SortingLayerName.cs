// Stand-in for SortingLayerName (a small component that moves its object to another sorting layer and back): nothing
// is drawn; the current layer name is recorded in sortingLayerName.
using UnityEngine;

public class SortingLayerName : MonoBehaviour {
	public string raisedLayerName = "Tutorial";
	public string sortingLayerName = "Default";

	public void setSortingLevel() {
		sortingLayerName = raisedLayerName;
	}

	public void BacksetSortingLevel() {
		sortingLayerName = "Default";
	}
}
