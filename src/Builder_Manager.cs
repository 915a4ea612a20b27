using UnityEngine;

/// <summary>
/// The level's builders: how many are free, and sending one from home to a factory and back.
/// IniBuilders must run before any other member is used.
/// </summary>
public class Builder_Manager : MonoBehaviour {
	public static Builder_Manager Instance;
	public Transform BuilderPrefab;
	/// <summary>
	/// One way per factory position, from home to that factory.
	/// </summary>
	public Waypoints Ways;
	public GameObject Alarm;
	private int FreeBuilders;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// count is the level's IniBuilder; the pool gets one builder object per builder.
	/// </summary>
	public void IniBuilders(int count) {
		FreeBuilders = count;
		PoolManager.Instance.BuilderCount = count;
		PoolManager.Instance.FillPool_Builder(BuilderPrefab);
	}

	/// <summary>
	/// The HUD's hire button: one more builder for the rest of the level (level 2 starts with none,
	/// and its tutorial's step 32 has the player hire one).
	/// </summary>
	public void AddBuilder() {
		FreeBuilders++;
	}

	public bool CheakBuilderCount() {
		return FreeBuilders > 0;
	}

	/// <summary>
	/// The "not enough builder" sign, shown for 2 seconds.
	/// </summary>
	public void CreateAlarm() {
		Alarm.SetActive(true);
		MyTime.IInvoke(() => { Alarm.SetActive(false); }, 2f);
	}

	/// <summary>
	/// The builder is busy from here until it is home again; arrived runs when it reaches the
	/// factory at pos. Call only after CheakBuilderCount returned true.
	/// </summary>
	public void SendBuilder(int pos, System.Action arrived) {
		FreeBuilders--;
		Transform builder = PoolManager.Instance.GetPool_Builder();
		builder.GetComponent<MoveToWaypoint>().Go(Ways._waypoints[pos], arrived, () => {
			FreeBuilders++;
			builder.gameObject.SetActive(false);
		});
	}
}
