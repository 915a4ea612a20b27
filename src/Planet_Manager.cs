using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The level's factories: their level, whether they are busy (producing or being upgraded),
/// production from warehouse inputs, and upgrades by a builder. IniFactories must run first.
/// </summary>
public class Planet_Manager : MonoBehaviour {
	/// <summary>
	/// One factory of a level, as LevelsXml gives it.
	/// </summary>
	public class FactoryInfo {
		public int FactoryId;
		public int IniLevel;
		/// <summary>
		/// Cost of reaching level 1, 2 and 3 (index level - 1); a factory at level 0 is not built yet.
		/// </summary>
		public int[] UpgradeCost;
		public int Pos;
		public int[] Products;
	}

	public static Planet_Manager Instance;
	/// <summary>
	/// One per factory position; each has a "Products" child holding one button per product slot.
	/// </summary>
	public Transform[] FactoryPlaces;
	public global::FactoryInfo InfoPopup;

	private List<FactoryInfo> Factories;
	private int[] FactoryLevel;
	private bool[] Busy;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Shows the places the level uses, with one product icon per slot; reads ProductManager, so
	/// it runs after InitializeArray.
	/// </summary>
	public void IniFactories(List<FactoryInfo> factories) {
		Factories = factories;
		FactoryLevel = new int[factories.Count];
		Busy = new bool[factories.Count];
		foreach (Transform place in FactoryPlaces) {
			place.gameObject.SetActive(false);
		}
		for (int i = 0; i < factories.Count; i++) {
			FactoryLevel[i] = factories[i].IniLevel;
			Transform place = FactoryPlaces[factories[i].Pos];
			place.gameObject.SetActive(true);
			Transform slots = place.FindChild("Products");
			slots.gameObject.SetActive(false);
			for (int s = 0; s < slots.childCount; s++) {
				bool used = s < factories[i].Products.Length;
				slots.GetChild(s).gameObject.SetActive(used);
				if (used)
					slots.GetChild(s).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(factories[i].Products[s]);
			}
		}
	}

	/// <summary>
	/// A tap on the factory shows or hides its products.
	/// </summary>
	public void OnFactoryClicked(int pos) {
		GameObject slots = FactoryPlaces[pos].FindChild("Products").gameObject;
		slots.SetActive(!slots.activeSelf);
	}

	/// <summary>
	/// The factory's info button opens the upgrade pop-up; its close paths bring the HUD back.
	/// </summary>
	public void OnFactoryInfoClicked(int pos) {
		Hud_Manager.Instance.DisableUpAndDownHuds();
		InfoPopup.CreateInformation(Factories[IndexAtPos(pos)].FactoryId);
	}

	/// <summary>
	/// slot indexes the factory's products. The inputs are taken from the warehouse at once (the
	/// missing ones are shown instead, and nothing is taken); the product arrives there after the
	/// production time of the workshop's production level. A busy factory, or one not built yet
	/// (level 0), ignores the tap.
	/// </summary>
	public void OnProductClicked(int pos, int slot) {
		int i = IndexAtPos(pos);
		FactoryPlaces[pos].FindChild("Products").gameObject.SetActive(false);
		if (Busy[i] || FactoryLevel[i] == 0)
			return;
		int product = Factories[i].Products[slot];
		List<int> missing;
		if (!Repository.Instance.RegisterOutProduct(ProductManager.Instance.GetProductRequirement(product), out missing)) {
			FactoryAlarm.Instance.CreatProductAlarm(missing.ToArray(), FactoryPlaces[pos].position);
			return;
		}
		Busy[i] = true;
		MyTime.IInvoke(() => {
			Busy[i] = false;
			Repository.Instance.RegisterProduct(product);
			if (Levels.Instance.GetSceneName() == "2" && Tutorial.Instance)
				Tutorial.Instance.StartLevel2_37_Tutorial();
		}, UpgradeManager.ProductionGetTime(UpgradeManager.ProductionCurrentLevel));
	}

	public int GetFactoryLevel(int factoryId) {
		return FactoryLevel[Index(factoryId)];
	}

	public int[] GetFactoryProducts(int factoryId) {
		return Factories[Index(factoryId)].Products;
	}

	/// <summary>
	/// level is the level to reach (1 to 3), priced by the level's data. FactoryInfo asks for the
	/// next level's cost at level 3 too, where there is none: 0, which it does not show.
	/// </summary>
	public int GetFactoryUpgradeCost(int factoryId, int level) {
		return level > 3 ? 0 : Factories[Index(factoryId)].UpgradeCost[level - 1];
	}

	public string GetFactoryName(int factoryId) {
		return XMLParsing.GetFactoryName(factoryId);
	}

	public bool isAFactoryBusy(int factoryId) {
		return Busy[Index(factoryId)];
	}

	/// <summary>
	/// The levels unlocked in the technology screen: the leading "T" flags of the factory's three
	/// in "FactoryLevel", and never below its current level.
	/// </summary>
	public int GetMaxFactoryLevel(int factoryId) {
		string[] flags = DataBase.GetSecureString("FactoryLevel", MainMenu.FinalAppleId).Split(',');
		int max = 0;
		while (max < 3 && flags[(factoryId - 1) * 3 + max] == "T")
			max++;
		return Mathf.Max(max, GetFactoryLevel(factoryId));
	}

	/// <summary>
	/// Called after the payment; a builder walks to the factory, which is busy until he gets there
	/// and then has its level raised, with a poof.
	/// </summary>
	public void UpgradeAFactory(int factoryId, bool byDiamond) {
		int i = Index(factoryId);
		Busy[i] = true;
		Builder_Manager.Instance.SendBuilder(Factories[i].Pos, () => {
			FactoryLevel[i]++;
			Busy[i] = false;
			EffectManager.Instance.Poof(FactoryPlaces[Factories[i].Pos].position);
			if (Levels.Instance.GetSceneName() == "2" && Tutorial.Instance && DataBase.GetInt(DataBase.Keys.LevelTutorial2) == 0)
				Tutorial.Instance.StartLevel2_35_Tutorial();
		});
	}

	int Index(int factoryId) {
		return Factories.FindIndex(f => f.FactoryId == factoryId);
	}

	int IndexAtPos(int pos) {
		return Factories.FindIndex(f => f.Pos == pos);
	}
}
