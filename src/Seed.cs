using UnityEngine;

/// <summary>
/// One seed of the seed bar; Id is the product it grows. The plant prefab and the fruit colour are
/// set in the scene.
/// </summary>
public class Seed : MonoBehaviour {
	public int Id;
	public Transform PlanetPrefab;
	public Color SeedColor = Color.white;

	/// <summary>
	/// Planting cost, read from the product catalogue, so ProductManager must be initialized.
	/// </summary>
	public int Value {
		get { return ProductManager.Instance.GetProductImplantValue(Id); }
	}

	public Color GetSeddColor() {
		return SeedColor;
	}

	public Transform GetPlanetPrefab() {
		return PlanetPrefab;
	}
}
