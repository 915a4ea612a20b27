using UnityEngine;
using System.Collections;

/// <summary>
/// On the builder prefab: walks a way from its start (home, the repository) to its end (a factory)
/// and back, at TravelSpeed units per second of game time, so a pause stops it.
/// </summary>
public class MoveToWaypoint : MonoBehaviour {
	public float TravelSpeed = 1f;

	/// <summary>
	/// arrived runs at the end point, home when the builder is back at the start.
	/// </summary>
	public void Go(Waypoints.way way, System.Action arrived, System.Action home) {
		StartCoroutine(Travel(way, arrived, home));
	}

	IEnumerator Travel(Waypoints.way way, System.Action arrived, System.Action home) {
		if (Builder_EventManager.GoOutFromHome != null)
			Builder_EventManager.GoOutFromHome();
		yield return StartCoroutine(Walk(way.StartPos.position, way.EndPos.position));
		arrived();
		yield return StartCoroutine(Walk(way.EndPos.position, way.StartPos.position));
		if (Builder_EventManager.ReturnHomeAction != null)
			Builder_EventManager.ReturnHomeAction();
		home();
	}

	IEnumerator Walk(Vector3 from, Vector3 to) {
		float duration = Vector3.Distance(from, to) / TravelSpeed;
		for (float t = 0; t < duration; t += Time.deltaTime) {
			transform.position = Vector3.Lerp(from, to, t / duration);
			yield return null;
		}
		transform.position = to;
	}
}
