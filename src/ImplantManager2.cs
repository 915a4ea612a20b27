/*
 * Runs one plot area's planting (Kasht) and harvesting (Bardasht). A click on a segment charges
 * money for the selected seed, marks the segment and hands the job to an idle farmer, or queues it
 * when every farmer is busy. Farmers are spawned from the prefab chosen by SetCorrectFarmer, so
 * that call must come before Start. Farmers report progress through static events that every area
 * receives, and each handler here acts only when the event's area id equals AreaId. When a farmer
 * of this area reports it is free, one queued job is taken out and dispatched again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ImplantManager2 : MonoBehaviour {
	/// <summary>
	/// A job that had no idle farmer; it waits in Operations until FarmerBocomeFree dequeues it.
	/// </summary>
	private struct Operation {
		public OperationType type;
		public int SegmentID;
	}

	
	private enum OperationType {
		Kasht, Bardasht
	}
	public static ImplantManager2 Instance;
	/// <summary>
	/// Tags this area's farmers and filters the shared static farmer events; subclasses override it
	/// to run another area with the same logic.
	/// </summary>
	protected virtual int AreaId { get { return 2; } }
	private int SegmentCount;
	public Segment[] segments;
	private int SelectedSegment;
	private int SelectedFarmer;
	public int FarmerCount = 2;
	private Farmer[] Farmers;
	private Transform FarmerPrefab;
	public Transform FarmerINIPos;
	public Transform FarmerRefrence;

	private Queue<Operation> Operations;
	
	private GameObject FarmCollider;

	private ImplanetAnimationManager _animation;
	/// <summary>
	/// Last accepted click time per segment, keyed by segment id minus one; Start only creates keys
	/// 0 to 3, so only segment ids 1 to 4 can be clicked without a KeyNotFoundException.
	/// </summary>
	private Dictionary<int, float> LastTimes;

	public GameObject Soil;
	public GameObject Tabloe;

	public AudioClip SeedOnGround;
	public AudioClip BuyFarm;


	public void SetCorrectFarmer(int id) {
		// Loads the prefab from the Resources path "Farmer/" plus the id; FarmerIni instantiates
		// it in Start, so this must run first.
		FarmerPrefab = Resources.Load<Transform>("Farmer/"+id.ToString());
	}
	void SegmentINi() {
	}

	void FarmerIni() {
		// Farmer ids equal their array index, 0 to FarmerCount minus one, so FarmerIndex(id) finds
		// the farmer at that same position.
		Farmers = new Farmer[FarmerCount];
		for(int i = 0 ; i < FarmerCount ; i++) {
			Farmer TempFarmer;
			Transform TempTransform = Instantiate(FarmerPrefab,new Vector3(0,0,-4),Quaternion.identity) as Transform;
			TempFarmer = TempTransform.GetComponent<Farmer>();
			TempFarmer.Id = i;
			TempFarmer.IniPos = FarmerINIPos;
			TempFarmer.FarmerFarmId = AreaId;
			Farmers[i] = TempFarmer;
			TempTransform.parent = FarmerRefrence;
			TempTransform.localPosition = new Vector3(0,0,-0.2f);
		}
	}

	void OperationIni() {
		Operations = new Queue<Operation>();
	}
	protected virtual void Awake () {
		Instance = this;
	}

	/// <summary>
	/// The farmer events are static, so without these removals a destroyed manager would stay
	/// subscribed and keep receiving callbacks.
	/// </summary>
	void OnDestroy() {
		Farmer.FarmerFreeEvent -= FarmerBocomeFree;
		Farmer.Farmer_ReachToSegment_Kasht_Event -= OnFarmerReachToSegmentKasht;
		Farmer.Farmer_ReachToSegment_KashtComplete_Event -= OnFarmerSegmentKAshtFinished;
		Farmer.Farmer_ReachToSegment_Bardasht_Event -= OnFarmerReachToSegmentBardasht;
		Farmer.Farmer_ReachTosegment_BardashtCOmplete_Event -= OnFarmerSegmentBardashtFinished;
	}
	void Start () {
		LastTimes = new Dictionary<int, float>();
		LastTimes.Add (0, 0.0f);
		LastTimes.Add (1, 0.0f);
		LastTimes.Add (2, 0.0f);
		LastTimes.Add (3, 0.0f);

		FarmerIni();
		OperationIni();
		// The parent of FarmerRefrence is the object that OnBuyFarmClicked activates.
		FarmCollider = FarmerRefrence.parent.gameObject;
		Farmer.FarmerFreeEvent += FarmerBocomeFree;
		Farmer.Farmer_ReachToSegment_Kasht_Event += OnFarmerReachToSegmentKasht;
		Farmer.Farmer_ReachToSegment_KashtComplete_Event += OnFarmerSegmentKAshtFinished;
		Farmer.Farmer_ReachToSegment_Bardasht_Event += OnFarmerReachToSegmentBardasht;
		Farmer.Farmer_ReachTosegment_BardashtCOmplete_Event += OnFarmerSegmentBardashtFinished;
		SegmentCount = segments.Length;
		_animation = GetComponent<ImplanetAnimationManager>();
	}
	
	void Update () {
	    

	}

	public void OnSegmentClicked(int id) {
		// Debounce: with a last time of 10.2 and a click at 10.6, the gap is 0.4, which is at most
		// 0.5, so the click is ignored.
		if(Time.time - LastTimes[id-1] <= 0.5f)
			return;
		
		int segmentIndex = SegmentIndex(id);
		if(segments[segmentIndex].state == Segment.State.Free) {
			if(SeedManager.Instance.IsASeedSelected()) {
				Seed seed = SeedManager.Instance.GetSelectedSeed();
			// The segment is seeded only if Decrease returns true; otherwise nothing changes
			// except the click time.
			if(MoneyManager.Instance.Decrease(seed.Value)) {
					AudioManager.Instance.PlayEffect(SeedOnGround, audio, 1,true);
					segments[segmentIndex].seed = seed;
					segments[segmentIndex].SetBusy();
					ImplantOrder(id);	
					_animation.ImplanetPlay();
				}
			}
		} else if(segments[segmentIndex].state == Segment.State.WaitingToBardasht) {
			// A segment waiting to be harvested shows its to-do image and moves to Bardasht before
			// a farmer is assigned.
			segments[segmentIndex].ToDoImage.renderer.enabled = true;
			segments[segmentIndex].state = Segment.State.Bardasht;
			BardashtOrder(id);
		}
		// The time is recorded even when the click changed nothing, so any click restarts the
		// half-second window.
		LastTimes[id-1] = Time.time;
	}

	public void OnImplanetPlanetTapped() {

	}

	int GetAFreeSegment() {
		for(int i = 0 ; i < SegmentCount ; i++) {
			if(segments[i].state == Segment.State.Free)
				return segments[i].Id;
		}
		return -1;
	}

	int GetAFreeFarmer() {
		for(int i = 0 ; i < FarmerCount ; i++) {
			if(Farmers[i].GetSegment() == -1)
				return Farmers[i].Id;
		}
		return -1;
	}

	public void ImplantOrder(int SegmentId) {
		// Picks the first farmer whose segment is -1, meaning idle; if there is none, the job is
		// queued.
		SelectedFarmer = GetAFreeFarmer();
		if(SelectedFarmer != -1)
		{
			int index = FarmerIndex(SelectedFarmer);
			Farmers[index].SetSegment(SegmentId,Farmer.Type.kasht);
			Farmers[index].StartKAsht();
			segments[SegmentIndex(SegmentId)].StartKasht(Farmers[index].GetId());
		}
		else {
			Operation operat = new Operation();
			operat.SegmentID = SegmentId;
			operat.type = OperationType.Kasht;
			Operations.Enqueue(operat);
		}

	}

	public void BardashtOrder(int segmentId) {
		SelectedFarmer = GetAFreeFarmer();
		if(SelectedFarmer != -1)
		{
			int index = FarmerIndex(SelectedFarmer);
			Farmers[index].SetSegment(segmentId,Farmer.Type.bardasht);
			Farmers[index].StartBardasht();
			segments[SegmentIndex(segmentId)].StartBardasht(Farmers[index].GetId());
		}
		else {
			Operation operat = new Operation();
			operat.SegmentID = segmentId;
			operat.type = OperationType.Bardasht;
			Operations.Enqueue(operat);
		}
	}

	void DashtFinished(int segmentId,int FarmId) {
		if(FarmId == AreaId)
			BardashtOrder(segmentId);
	}

	void FarmerBocomeFree(int FarmId) {
		if(FarmId == AreaId)
			OperationCheack();
	}

	/// <summary>
	/// Dispatches only one job per free event, in first-in first-out order; if no farmer is free by
	/// then, the job is queued again at the back.
	/// </summary>
	void OperationCheack() {
		if(Operations.Count == 0)
			return;

		Operation ope = Operations.Dequeue();
		if(ope.type == OperationType.Bardasht) {
			BardashtOrder(ope.SegmentID);
		}else {
			ImplantOrder(ope.SegmentID);
		}
	}

	void OnFarmerReachToSegmentKasht(int segmentidd,int FarmID) {
		// Farmer events are static and shared by every plot area. Only farmers tagged with AreaId
		// (set in FarmerIni) belong to this one.
		if(FarmID == AreaId)
			for(int i =0 ; i < SegmentCount ; i++) {
				// The loop does not stop at the first match, so every segment with that id is
				// updated.
				if(segments[i].Id == segmentidd) {
					segments[i].KashtFinished();
				}
			}
	}

	void OnFarmerReachToSegmentBardasht(int segmentidd,int FarmId) {
		if(FarmId == AreaId)
			for(int i =0 ; i < SegmentCount ; i++) {
				if(segments[i].Id == segmentidd) {
					segments[i].BardashtFinished();
				}
			}
	}

	void OnFarmerSegmentBardashtFinished(int segmentid,int FarmID) {
		if(FarmID == AreaId)
			for(int i = 0 ; i < SegmentCount ; i++) {
				if(segments[i].Id == segmentid) {
					segments[i].BardashtCompletlyFinished();
				}
			}
	}

	void OnFarmerSegmentKAshtFinished(int segmentid,int FarmId) {
		if(FarmId == AreaId)
			for(int i = 0 ; i < SegmentCount ; i++) {
				if(segments[i].Id == segmentid) {
					segments[i].KashCompletlyFinished();
				}
			}
	}

	/// <summary>
	/// Returns -1 when the id is not in this area; IsSegmentATree and GetSegmentColor index with
	/// the result directly, so they need an id that exists here.
	/// </summary>
	int SegmentIndex(int SegmentID) {
		for(int i = 0; i < SegmentCount ; i++) {
			if(segments[i].Id == SegmentID)
				return i;
		}
		return -1;
	}

	int FarmerIndex(int FArmerID) {
		for(int i = 0 ; i<FarmerCount ; i++) {
			if(Farmers[i].Id == FArmerID)
				return i;
		}
		return -1;
	}

	public bool IsSegmentATree(int segmementID) {
		int index = SegmentIndex(segmementID);
		return segments[index].IsItATree();
	}

	public Color GetSegmentColor(int segmementID) {
		int index = SegmentIndex(segmementID);
		return segments[index].seed.GetSeddColor();
	}

	public void OnBuyFarmClicked() {
		// The price is the shared ImplantManager.FarmCost plus 10; the colliders and soil appear
		// only if the money was taken.
		if(MoneyManager.Instance.Decrease(ImplantManager.FarmCost + 10)) {
			FarmCollider.SetActive(true);
			Soil.SetActive(true);
			Tabloe.SetActive(false);
			AudioManager.Instance.PlayEffect(BuyFarm, audio, 1,true);
		}
	}
}
