/*
 * Runs farm 1: it spawns the farmers, turns segment taps into kasht or bardasht orders, and gives
 * each order to the first free farmer or queues it while all are busy. Farmer events carrying farm
 * id 1 are relayed to the Segment with the matching id, and each FarmerFreeEvent pulls one queued
 * order. SetCorrectFarmer must run before Start, because FarmerIni instantiates the prefab it
 * loads. Awake publishes the static Instance that Farmer.Bardasht queries for tree segments.
 */
using System.Collections.Generic;
using UnityEngine;

public class ImplantManager : MonoBehaviour
{
	private int SegmentCount;
    public Segment[] segments;
    private int SelectedSegment;
    private int SelectedFarmer;

    public int FarmerCount = 2;
    private Farmer[] Farmers;

    private Transform FarmerPrefab;
    public Transform FarmerINIPos;

    public Transform FarmerRefrence;

    /// <summary>
    /// First-in, first-out orders that found no free farmer; their segments were already marked
    /// busy or Bardasht before queuing.
    /// </summary>
    Queue<Operation> Operations;



	private ImplanetAnimationManager _animation;

	struct Operation
	{
		public OperationType type;
		public int SegmentID;
	}

	enum OperationType
	{
		Kasht ,Bardasht
	}


    // Use this for initialization
    void Start()
    {
        segmentCounter_1 = 0;
        segmentCounter_2 = 0;
        // Keys 0 to 3 hold the last tap time of segments with ids 1 to 4, since OnSegmentClicked
        // indexes with id - 1.
        LastTimes = new Dictionary<int, float>();
        LastTimes.Add(0, 0f);
        LastTimes.Add(1, 0f);
        LastTimes.Add(2, 0f);
        LastTimes.Add(3, 0f);


        FarmerIni();
        OperationIni();
        FarmCollider = FarmerRefrence.parent.gameObject;
        // These static subscriptions are removed in OnDestroy; without that the static delegates
        // would keep calling into a destroyed manager.
        Farmer.FarmerFreeEvent += FarmerBocomeFree;
        Farmer.Farmer_ReachToSegment_Kasht_Event += OnFarmerReachToSegmentKasht;
        Farmer.Farmer_ReachToSegment_KashtComplete_Event += OnFarmerSegmentKAshtFinished;
        Farmer.Farmer_ReachToSegment_Bardasht_Event += OnFarmerReachToSegmentBardasht;
        Farmer.Farmer_ReachTosegment_BardashtCOmplete_Event += OnFarmerSegmentBardashtFinished;
        SegmentCount = segments.Length;

		_animation = GetComponent<ImplanetAnimationManager> ();
    }

    void Update()
    {
    }

    public void SetCorrectFarmer(int id)
    {
        FarmerPrefab = Resources.Load<Transform>("Farmer/" + id.ToString());
    }

    private void SegmentINi()
    {
    }

    private void FarmerIni()
    {
        // Every farmer gets FarmerFarmId 1 and an Id equal to its index, so FarmerIndex finds the
        // same slot; each is parented to FarmerRefrence at local z -0.2.
        Farmers = new Farmer[FarmerCount];
        for (int i = 0; i < FarmerCount; i++)
        {
            
            Transform FarmerTransfrom = Instantiate(FarmerPrefab, new Vector3(0, 0, -4), Quaternion.identity) as Transform;
            Farmer f = FarmerTransfrom.GetComponent<Farmer>();
            f.Id = i;
            f.IniPos = FarmerINIPos;
            f.FarmerFarmId = 1;
            Farmers[i] = f;

			FarmerTransfrom.parent = FarmerRefrence;
			FarmerTransfrom.localPosition = new Vector3 (0, 0, -0.2f);
        }
    }

    private void OperationIni()
    {
        Operations = new Queue<Operation>();
    }
	void Awake()
    {
		// int.Parse throws if the stored string is not a whole number.
		FarmCost = int.Parse (DataBase.GetSecureString (DataBase.Keys.FarmCost, MainMenu.FinalAppleId));
		Instance = this ;
       
    }

    void OnDestroy()
    {
		Farmer.FarmerFreeEvent -= FarmerBocomeFree;
		Farmer.Farmer_ReachToSegment_Kasht_Event -= OnFarmerReachToSegmentKasht;
		Farmer.Farmer_ReachToSegment_KashtComplete_Event -= OnFarmerSegmentKAshtFinished;
		Farmer.Farmer_ReachToSegment_Bardasht_Event -= OnFarmerReachToSegmentBardasht;
		Farmer.Farmer_ReachTosegment_BardashtCOmplete_Event -= OnFarmerSegmentBardashtFinished;
    }

    int segmentCounter_1 = 0;
    int segmentCounter_2 = 0;

    /// <summary>
    /// Each freed farmer of farm 1 takes at most one queued order, oldest first; an empty queue
    /// does nothing.
    /// </summary>
    private void FarmerBocomeFree(int FarmId)
    {
        if( FarmId == 1 ) {
            OperationCheack();
        }
    }

    private void OperationCheack()
    {
        if (Operations.Count == 0)
        {
            return;
        }
        else
        {
            Operation o = Operations.Dequeue();
            if (o.type == OperationType.Bardasht)
            {
                BardashtOrder(o.SegmentID);
            }
            else
            {
                ImplantOrder(o.SegmentID);
            }
        }
    }

    /// <summary>
    /// KashtFinished is called when the farmer arrives, not when the timed action ends;
    /// KashCompletlyFinished follows from the completion event.
    /// </summary>
    private void OnFarmerReachToSegmentKasht(int segmentidd , int FarmID)
    {
        if (FarmID == 1)
        {
            for (int i = 0; i < SegmentCount; i++)
            {
                if (segments[i].Id == segmentidd)
                {
                    segments[i].KashtFinished();
                }
            }
        }
    }

    private void OnFarmerReachToSegmentBardasht(int segmentidd, int FarmId)
    {
        if (FarmId == 1)
        {
            for (int i = 0; i < SegmentCount; i++)
            {
                if (segments[i].Id == segmentidd)
                {
                    segments[i].BardashtFinished();
                }
            }
        }
    }

    private void OnFarmerSegmentBardashtFinished(int segmentid, int FarmID)
    {
        if (FarmID == 1)
        {
            for (int i = 0; i < SegmentCount; i++)
            {
                if (segments[i].Id == segmentid)
                {
				segments[i].BardashtCompletlyFinished();
                }
            }
        }
    }

    private void OnFarmerSegmentKAshtFinished(int segmentid, int FarmId)
    {
        if (FarmId == 1)
        {
            for (int i = 0; i < SegmentCount; i++)
            {
                if (segments[i].Id == segmentid)
                {
                    segments[i].KashCompletlyFinished();
                }
            }
        }
    }

    Dictionary<int, float> LastTimes;
    /// <summary>
    /// Taps on the same segment within 0.5 seconds are ignored: a tap at 10.0 then at 10.3 gives
    /// 0.3 &lt;= 0.5. The time is stored after every accepted tap, even one that changes nothing.
    /// </summary>
    public void OnSegmentClicked(int id)
    {
		if( (Time.time  - LastTimes[id - 1] )<= 0.50f )
		{
			return ;
		}

        int segmentIndex = SegmentIndex(id);
        // A free segment is planted only if a seed is selected and MoneyManager.Decrease succeeds;
        // otherwise it stays free.
        if (segments[segmentIndex].state == Segment.State.Free)
        {
            if (SeedManager.Instance.IsASeedSelected())
            {
                Seed seed = SeedManager.Instance.GetSelectedSeed();
                if (MoneyManager.Instance.Decrease(seed.Value))
                {
					AudioManager.Instance.PlayEffect(SeedOnGround, audio, 1.0f, true );
                    segments[segmentIndex].seed = seed;
                    segments[segmentIndex].SetBusy();
                    ImplantOrder(id);
					_animation.ImplanetPlay ();
                }
            }

            //tutrial
            if (Levels.Instance.GetSceneName() == "1" && Tutorial.Instance)
            {
                // In scene "1" with a tutorial, the fourth tap on a free segment, paid or not,
                // advances the tutorial; -9999 keeps the count from reaching 4 again.
                segmentCounter_1++;
                if (segmentCounter_1 == 4)
                {
                    Tutorial.Instance.Level_OnDragClicked();
                    segmentCounter_1 = -9999;
                }
            }

        }
        else if (segments[segmentIndex].state == Segment.State.WaitingToBardasht)
        {
            // The segment is switched to Bardasht before the order, so a repeat tap matches
            // neither branch.
            segments[segmentIndex].state = Segment.State.Bardasht;
            segments[segmentIndex].ToDoImage.enabled = true;
            BardashtOrder(id);

            if (Levels.Instance.GetSceneName() == "1" && Tutorial.Instance)
            {
                segmentCounter_2++;
                print("bardasht:" + segmentCounter_2);
                if (segmentCounter_2 == 4)
                {
                    Tutorial.Instance.Level_OnDrag3Clicked();
                    segmentCounter_2 = -9999;
                }
            }

        }

		LastTimes [id - 1] = Time.time;




    }

	public void OnImplanetPlanetTapped() {
	}
    

    /// <summary>
    /// SetSegment must precede StartKAsht, which picks the walking direction from the assigned
    /// segment; with no free farmer the order waits in Operations.
    /// </summary>
    public void ImplantOrder(int SegmentId)
    {
		SelectedFarmer = GetAFreeFarmer();
        if (SelectedFarmer != -1)
        {
            int Index = FarmerIndex(SelectedFarmer);
            Farmers[Index].SetSegment(SegmentId, Farmer.Type.kasht);
            Farmers[Index].StartKAsht();
            segments[SegmentIndex(SegmentId)].StartKasht(Farmers[Index].GetId());
        }
        else
        {
            Operation temp;
            temp = new Operation();
            temp.SegmentID = SegmentId;
            temp.type = OperationType.Kasht;
            Operations.Enqueue(temp);
        }
    }

    public void BardashtOrder(int segmentId)
    {
        SelectedFarmer = GetAFreeFarmer();
        if (SelectedFarmer != -1)
        {
            int IndexOfFarmer = FarmerIndex(SelectedFarmer);
            Farmers[IndexOfFarmer].SetSegment(segmentId, Farmer.Type.bardasht);
            Farmers[IndexOfFarmer].StartBardasht();
            segments[SegmentIndex(segmentId)].StartBardasht(Farmers[IndexOfFarmer].GetId());
        }
        else
        {
            Operation temp;
            temp = new Operation();
            temp.SegmentID = segmentId;
            temp.type = OperationType.Bardasht;
            Operations.Enqueue(temp);
        }
    }

    private void DashtFinished(int segmentId, int FarmId)
    {
        if (FarmId == 1)
        {
            BardashtOrder(segmentId);
            MonoBehaviour.print("DashtFinished: ");
        }
    }

    // this method return free segment id
    private int GetAFreeSegment()
    {
        for (int i = 0; i < SegmentCount; i++)
        {
            if (segments[i].state == Segment.State.Free)
            {
                return segments[i].Id;
            }
        }
        return -1;
    }

    // this method return free farmer id
    private int GetAFreeFarmer()
    {
        // Returns the first farmer whose SegmetId is -1, or -1 when all are busy.
        for (int i = 0; i < FarmerCount; i++)
        {
            if (Farmers[i].GetSegment() == -1)
            {
                return Farmers[i].Id;
            }
        }
        return -1;
    }

  

    private int SegmentIndex(int SegmentID)
    {
        // Linear search returning the array position of the segment with this id, or -1.
        for (int i = 0; i < SegmentCount; i++)
        {
            if (segments[i].Id == SegmentID)
            {
                return i;
            }
        }
        return -1;
    }

    private int FarmerIndex(int FArmerID)
    {
        for (int i = 0; i < FarmerCount; i++)
        {
            if (Farmers[i].Id == FArmerID)
            {
                return i;
            }
        }
        return -1;
    }

    public GameObject Soil;

    public GameObject Tabloe;

    public static bool Semafor;

    public static int FarmCost;
    public AudioClip SeedOnGround;
    public AudioClip BuyFarm;

	/// <summary>
	/// Farmer.Bardasht uses this for farm 1 to choose the tree animation; GetSegmentColor reads the
	/// seed stored when the segment was planted.
	/// </summary>
	public bool IsSegmentATree(int segmementID)
	{
		int i = SegmentIndex (segmementID);
		return segments [i].IsItATree ();
	}

	public Color GetSegmentColor(int segmementID)
	{
		int i = SegmentIndex (segmementID);
		return segments [i].seed.GetSeddColor ();
	}

    GameObject FarmCollider;

    public void OnBuyFarmClicked()
    {
        // FarmCost was read in Awake; on success the farm collider (the parent of FarmerRefrence,
        // set in Start) and Soil are shown and Tabloe is hidden.
        if (MoneyManager.Instance.Decrease(FarmCost))
        {
            FarmCollider.SetActive(true);
            Soil.SetActive(true);
            Tabloe.SetActive(false);
            AudioManager.Instance.PlayEffect(BuyFarm, audio, 1.0f, true);
            if (Tutorial.Instance)
            {
                Tutorial.Instance.Level_OnBuyFarmClicked();
            }
        }
    }
	/// <summary>
	/// Set in Awake; the last ImplantManager to wake overwrites it.
	/// </summary>
	public static ImplantManager Instance = null;

}
