using UnityEngine;

/// <summary>
/// The seed bar: shows the level's seeds and keeps the one the player picked for planting.
/// </summary>
public class SeedManager : MonoBehaviour {
	public static SeedManager Instance;
	/// <summary>
	/// Every seed the bar has; IniSeeds shows only the level's ones.
	/// </summary>
	public Seed[] Seeds;
	private Seed Selected;

	void Awake () {
		Instance = this;
	}

	public void IniSeeds(int[] ids) {
		foreach (Seed s in Seeds) {
			s.gameObject.SetActive(System.Array.IndexOf(ids, s.Id) != -1);
		}
	}

	/// <summary>
	/// A seed button's tap; the seed stays selected until another one is picked.
	/// </summary>
	public void OnSeedClicked(int id) {
		Selected = GetASeed(id);
	}

	public bool IsASeedSelected() {
		return Selected != null;
	}

	public Seed GetSelectedSeed() {
		return Selected;
	}

	/// <summary>
	/// Null for an id the bar has no seed for.
	/// </summary>
	public Seed GetASeed(int id) {
		foreach (Seed s in Seeds) {
			if (s.Id == id)
				return s;
		}
		return null;
	}
}
