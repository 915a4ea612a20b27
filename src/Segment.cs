using UnityEngine;

/// <summary>
/// One plot of a farm. Its manager moves it Free -> Busy (planted: waiting for a farmer, then
/// growing) -> WaitingToBardasht (ripe) -> Bardasht (harvest ordered) -> Free, and the harvest goes
/// to the warehouse.
/// </summary>
public class Segment : MonoBehaviour {
	public enum State { Free, Busy, WaitingToBardasht, Bardasht }

	/// <summary>
	/// 1 to 4 within its farm.
	/// </summary>
	public int Id;
	/// <summary>
	/// Picks the manager the tap goes to: 1 ImplantManager, 2 ImplantManager2, 3 ImplantManager3,
	/// any other ImplantManager4 (as Farmer does).
	/// </summary>
	public int FarmId = 1;
	public State state = State.Free;
	public Seed seed;
	/// <summary>
	/// Shown while an order waits for a farmer.
	/// </summary>
	public SpriteRenderer ToDoImage;
	private Transform Plant;

	public void OnClicked() {
		if (FarmId == 1)
			ImplantManager.Instance.OnSegmentClicked(Id);
		else if (FarmId == 2)
			ImplantManager2.Instance.OnSegmentClicked(Id);
		else if (FarmId == 3)
			ImplantManager3.Instance.OnSegmentClicked(Id);
		else
			ImplantManager4.Instance.OnSegmentClicked(Id);
	}

	public void SetBusy() {
		state = State.Busy;
		ToDoImage.enabled = true;
	}

	public void StartKasht(int farmerId) {
		ToDoImage.enabled = false;
	}

	/// <summary>
	/// The farmer has reached the plot: the seed goes into the ground.
	/// </summary>
	public void KashtFinished() {
		Plant = PoolManager.Instance.GetPool_Planet(seed.Id);
		Plant.position = transform.position;
	}

	/// <summary>
	/// The plant grows for the plants level's time (game time), then waits to be harvested. On level
	/// 1, farm 2's ripe crop (planted at tutorial step 14) unlocks step 15's Ok while that step shows.
	/// </summary>
	public void KashCompletlyFinished() {
		MyTime.IInvoke(() => {
			state = State.WaitingToBardasht;
			if (FarmId == 2 && Levels.Instance.GetSceneName() == "1" && GameObject.Find("Tutorial/Level_15"))
				Tutorial.Instance.Level_OnPart_15_dialog2_ActivateButton();
		}, UpgradeManager.PlantsGetVelocity(UpgradeManager.PlantsCurrentLevel));
	}

	public void StartBardasht(int farmerId) {
		ToDoImage.enabled = false;
	}

	/// <summary>
	/// The farmer has reached the plot and picks the plant.
	/// </summary>
	public void BardashtFinished() {
		Plant.gameObject.SetActive(false);
	}

	public void BardashtCompletlyFinished() {
		state = State.Free;
		Repository.Instance.RegisterProduct(seed.Id);
	}

	public bool IsItATree() {
		return ProductManager.Instance.ISTree(seed.Id);
	}
}
