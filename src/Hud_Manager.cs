using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The level's HUD canvas: top and bottom bars, pop-ups, goal panel, warehouse capacity, the
/// repository panel that loads and sends the truck, settings (pause, restart, back), the cash and
/// diamond pop-ups and the shop's buy confirmation.
/// </summary>
public class Hud_Manager : BuyConfirmationScreen {
	public static Hud_Manager Instance;

	public GameObject UpHud;
	public GameObject DownHud;
	public GameObject PopUps;
	public GameObject MoneyHud;
	public GameObject SettingPanel;

	public GoalItemPreview GoalPreview;
	/// <summary>
	/// Gold, silver and bronze time of the goal panel.
	/// </summary>
	public Text[] MedalTimes;
	/// <summary>
	/// Index 1 is the money icon.
	/// </summary>
	public Sprite[] Icons;
	public Sprite SelverMedal;
	public Sprite BronzeMedal;
	public Sprite MetalMedal;

	public Text RepositoryCapacity;
	public GameObject RepoFullWarning;

	/// <summary>
	/// Rows come from PoolManager's repository pool; each has a Button (loads one), an "Icon"
	/// Image, a "Count" Text and an "All" Button (loads all of it), and is named after its product id.
	/// </summary>
	public GameObject RepositoryPanel;
	public Transform RepositoryItems;
	public RepositoryAnimationManager RepositoryAnimation;
	public TruckHudMove Truck;
	public Button SellButton;
	public Text TruckSlots;
	public Text TruckValue;
	/// <summary>
	/// One Button per truck slot (as many as the largest truck has), each with an "Icon" Image and
	/// a "Count" Text; a tap takes one product of that slot back to the warehouse.
	/// </summary>
	public Transform TruckItems;
	private List<RepositoryItem> WiredRows = new List<RepositoryItem>();

	public Transform MoneyScreenRoot;

	void Awake () {
		Instance = this;
	}

	void Start () {
		// The level's shop builds its packs here, as the map's and the main menu's do in their Start.
		IniBuyConfirmation(MoneyScreenRoot.GetComponent<MoneyScreenManager>());
		// Each change of cash or diamonds pops up over its counter.
		PoolManager.Instance.FillPool_MoneyAndDiamond_Upping();
		MoneyManager.MoneyIncreased += MoneyUp; MoneyManager.MoneyDecreased += MoneyDown;
		MoneyManager.DiamondIncreased += DiamondUp; MoneyManager.DiamondDecreased += DiamondDown;
	}

	void OnDestroy () {
		MoneyManager.MoneyIncreased -= MoneyUp; MoneyManager.MoneyDecreased -= MoneyDown;
		MoneyManager.DiamondIncreased -= DiamondUp; MoneyManager.DiamondDecreased -= DiamondDown;
	}

	void MoneyUp(int value) { PopUp(PoolManager.Instance.GetPool_MoneyUpping(), "+" + value); }
	void MoneyDown(int value) { PopUp(PoolManager.Instance.GetPool_MoneyUpping(), "-" + value); }
	void DiamondUp(int value) { PopUp(PoolManager.Instance.GetPool_DiamondUpping(), "+" + value); }
	void DiamondDown(int value) { PopUp(PoolManager.Instance.GetPool_DiamondUpping(), "-" + value); }

	/// <summary>
	/// A pooled pop-up shows the change for a second of real time (also while paused), then goes back to its pool.
	/// </summary>
	void PopUp(Transform popUp, string value) {
		popUp.FindChild("Value").GetComponent<Text>().text = value;
		MyTime.IInvoke_Not_Global(() => { popUp.gameObject.SetActive(false); }, 1f);
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnBackClicked();
		}
	}

	public void DisableUpAndDownHuds() {
		UpHud.SetActive(false);
		DownHud.SetActive(false);
	}

	public void EnableUpAndDownHuds() {
		UpHud.SetActive(true);
		DownHud.SetActive(true);
	}

	public void DisablePopUpAndMoney() {
		PopUps.SetActive(false);
		MoneyHud.SetActive(false);
	}

	public void OpenMoneyScreen() {
		DisableUpAndDownHuds();
	}

	public void CloseMoneyScreen() {
		EnableUpAndDownHuds();
	}

	public Sprite GetIcon(int id) {
		return Icons[id];
	}

	/// <summary>
	/// Runs after GameGoal.InitializeGoal, which sets the medal times.
	/// </summary>
	public void ShowGoalTimes() {
		int min, sec;
		GameGoal.Instance.GetGoldenTimes(out min, out sec);
		MedalTimes[0].text = min + ":" + sec.ToString("00");
		GameGoal.Instance.GetSelverTimes(out min, out sec);
		MedalTimes[1].text = min + ":" + sec.ToString("00");
		GameGoal.Instance.GetBronzeTimes(out min, out sec);
		MedalTimes[2].text = min + ":" + sec.ToString("00");
	}

	public void UpdateGoalItemPreviewPanel(int id, int count, bool fromTruck) {
		GoalPreview.UpdateItem(id, count, fromTruck);
	}

	#region Warehouse
	public void RepositoryCapacityUpdate(int current) {
		RepositoryCapacity.text = current + "/" + Repository.Instance.GetCapacity();
	}

	public void RepoCapacityFull() {
		RepoFullWarning.SetActive(true);
		MyTime.IInvoke(() => { RepoFullWarning.SetActive(false); }, 1.5f);
	}

	public void ReposInfinity() {
		RepositoryCapacity.text = "\u221E";
	}

	/// <summary>
	/// Repository opens this, then pauses the game: one row per product in stock.
	/// </summary>
	public void OpenRepository(SortedList<int, int> products) {
		ShowRows(products);
		UpdateTruck();
		RepositoryPanel.SetActive(true);
		RepositoryAnimation.PlayPlane(RepositoryAnimationManager.PlaneAnimationState.Updown);
	}

	void ShowRows(SortedList<int, int> products) {
		PoolManager.Instance.Pool_OneProduct_ForRepository_Deactivator();
		foreach (KeyValuePair<int, int> p in products) {
			if (p.Value == 0)
				continue;
			Transform row = PoolManager.Instance.GetPool_OneProduct_ForRepository();
			row.SetParent(RepositoryItems, false);
			row.name = p.Key.ToString();
			row.FindChild("Icon").GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(p.Key);
			row.FindChild("Count").GetComponent<Text>().text = p.Value.ToString();
			RepositoryItem item = row.GetComponent<RepositoryItem>();
			item.PRoductID = p.Key;
			// Pooled rows are reused, so each gets its listeners once; they read the row's id when tapped.
			if (!WiredRows.Contains(item)) {
				WiredRows.Add(item);
				row.GetComponent<Button>().onClick.AddListener(() => { LoadTruck(item.PRoductID, 1); });
				row.FindChild("All").GetComponent<Button>().onClick.AddListener(() => { LoadTruck(item.PRoductID, Repository.Instance.productCount(item.PRoductID)); });
			}
		}
	}

	/// <summary>
	/// Moves count of a product from the warehouse into the truck, if the truck has room for all
	/// of them (its capacity, and a slot of that product with room or enough free slots).
	/// </summary>
	void LoadTruck(int id, int count) {
		if (!Export.Instance.TrockCheak(id, count)) {
			Export.Instance.truckisfull();
			return;
		}
		if (!Repository.Instance.RegisterOutProduct(Enumerable.Repeat(id, count).ToArray()))
			return;
		Export.Instance.RegisterAllProduct(id, count);
		Export.Instance.ClickToregister();
		ShowRows(Repository.Instance.GetREpositoryProdoct());
		UpdateTruck();
		if (Levels.Instance.GetSceneName() == "2" && Tutorial.Instance)
			Tutorial.Instance.Level2_OnPart_39_SellProducst_clicked();
	}

	/// <summary>
	/// A truck slot's tap: one of its products goes back to the warehouse.
	/// </summary>
	public void OnTruckSlotClicked(int slot) {
		int id = Export.Instance.GetProductsList()[slot][0];
		Export.Instance.RegisterOutOneProduct(slot);
		Repository.Instance.RegisterProduct(id, true);
		ShowRows(Repository.Instance.GetREpositoryProdoct());
		UpdateTruck();
	}

	/// <summary>
	/// What is loaded but not sold goes back to the warehouse, and the game resumes.
	/// </summary>
	public void OnCloseRepositoryClicked() {
		Export.Instance.EmptyTheTruck();
		RepositoryAnimation.PlayPlane(RepositoryAnimationManager.PlaneAnimationState.DownUp);
		MyTime.IInvoke_Not_Global(() => { RepositoryPanel.SetActive(false); }, RepositoryAnimation.UpDown_Anim_Time);
		Repository.Instance.CloseRepo();
		AnbarAnimation.Instance.CloseTheDoor();
		Pouse.Instance.ResumeLogic();
	}

	/// <summary>
	/// The loaded truck leaves; it is paid and back (TrockReturn) after its travel time.
	/// </summary>
	public void OnSellClicked() {
		if (Export.Instance.Sell()) {
			Truck.StartTruck(Export.Instance.GetTravelTime(), Export.Instance.GetInTrockMoney());
			SellButton.interactable = false;
			OnCloseRepositoryClicked();
		}
	}

	public void TrockReturn() {
		SellButton.interactable = true;
		UpdateTruck();
	}

	void UpdateTruck() {
		TruckSlots.text = Export.Instance.GetCurrentOccupiedSlots() + "/" + Export.Instance.GetSlotsNumber();
		TruckValue.text = Export.Instance.GetInTrockMoney().ToString();
		List<List<int>> slots = Export.Instance.GetProductsList();
		for (int i = 0; i < TruckItems.childCount; i++) {
			Transform slot = TruckItems.GetChild(i);
			slot.gameObject.SetActive(i < slots.Count);
			if (i < slots.Count) {
				slot.FindChild("Icon").GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(slots[i][0]);
				slot.FindChild("Count").GetComponent<Text>().text = slots[i].Count.ToString();
			}
		}
	}
	#endregion

	#region Settings
	public void OnSettingClicked() {
		AudioManager.Instance.ButtonDown();
		SettingPanel.SetActive(true);
		Pouse.Instance.PPouseLogic();
	}

	public void OnSettingCloseClicked() {
		AudioManager.Instance.ButtonDown();
		SettingPanel.SetActive(false);
		Pouse.Instance.ResumeLogic();
	}

	/// <summary>
	/// Plays the same level again: Levels.SceneName is left as it is.
	/// </summary>
	public void OnSettingReStartClicked() {
		LoadScene("1");
	}

	/// <summary>
	/// Back to the map, unless a tutorial has turned the back button off.
	/// </summary>
	public void OnBackClicked() {
		if (Levels.BackBattonEnabled)
			LoadScene("Map");
	}

	void LoadScene(string name) {
		AudioManager.Instance.ButtonDown();
		AudioManager.Instance.SavePlaybackTime();
		// A pause would otherwise carry over into the next scene.
		Time.timeScale = 1;
		LoadingLEvel.LevelName = name;
		Application.LoadLevel("Loading");
	}
	#endregion

}
