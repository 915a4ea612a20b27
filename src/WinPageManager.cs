using UnityEngine;

/// <summary>
/// Effects of the results screen. Each is shown for ShowTime seconds of real time, since the
/// results run on the non-global timer.
/// </summary>
public class WinPageManager : MonoBehaviour {
	public static WinPageManager Instance;
	public GameObject FireWorks;
	/// <summary>
	/// One per hit point (the coin and the diamond).
	/// </summary>
	public GameObject[] ShinyHits;
	public GameObject Glow;
	public float ShowTime = 2f;

	void Awake () {
		Instance = this;
	}

	public void Activate_FireWorks() {
		Show(FireWorks);
	}

	public void Activate_ShinyHit(Vector3[] hits) {
		for (int i = 0; i < hits.Length; i++) {
			ShinyHits[i].transform.position = hits[i];
			Show(ShinyHits[i]);
		}
	}

	public void Activate_Glow(Vector3 pos) {
		Glow.transform.position = pos;
		Show(Glow);
	}

	void Show(GameObject effect) {
		effect.SetActive(true);
		MyTime.IInvoke_Not_Global(() => { effect.SetActive(false); }, ShowTime);
	}
}
