/*
 * Moves a farmer sideways past four x-position markers to a target segment, performs a timed kasht
 * or bardasht there, and walks it back home. A caller sets the target with SetSegment and then
 * calls StartKAsht or StartBardasht; each frame Update compares the farmer's x with the markers to
 * update LastPassedSegment and detect arrival. Arrival stops movement, raises a static reach event
 * and schedules the finish handler through MyTime.IInvoke. The finish handler raises the
 * completion event, frees the farmer with SegmetId -1, sends it home under CheakDisToHome and
 * finally raises FarmerFreeEvent so a listener can assign the next job.
 */
using UnityEngine;
using System.Collections;

public class Farmer: MonoBehaviour {
    public int Id;
    public static System.Action<int> FarmerFreeEvent;
    private RotateArPlanet _rotate;
    public Transform IniPos;
    private Vector3 SegmentPos;
	public int LastPassedSegment;
    /// <summary>
    /// -1 means unassigned; ImplantManager.GetAFreeFarmer treats it as free.
    /// </summary>
    public int SegmetId =-1;
	private FarmerAnimation _animation;
	private BoxCollider2D _collider;
	private Transform _transform;
     public static System.Action<int, int> Farmer_ReachToSegment_Kasht_Event;
    public static System.Action<int, int> Farmer_ReachToSegment_KashtComplete_Event;
    public static System.Action<int, int> Farmer_ReachToSegment_Bardasht_Event;
    public static System.Action<int, int> Farmer_ReachTosegment_BardashtCOmplete_Event;
	private bool LastEnter;
	private bool lastExit;
	private bool FirstTimeColided;
	/// <summary>
	/// Changes to kashting or bardashtig on arrival, so Update does not start the same action again
	/// on later frames.
	/// </summary>
	public Type type = Type.free;
	/// <summary>
	/// Chooses which ImplantManager variant Bardasht asks about trees (1, 2, 3, anything else uses
	/// ImplantManager4) and is sent with every event so listeners can filter by farm.
	/// </summary>
	public int FarmerFarmId;
	public AudioClip catchproduct;

    public enum Type { kasht, bardasht , free,kashting,bardashtig}

	/// <summary>
	/// X positions of the children of the grandparent's Indexes object; SegmentIndexCenter holds
	/// the three midpoints between neighbours.
	/// </summary>
	float[] SegmentIndex;
	float[] SegmentIndexCenter ;

	Object thisLock = new Object();


	public Farmer( short id ) {
		Id = id;
	}

	void Awake() {
        _animation = GetComponent<FarmerAnimation>();
        type = Type.free;
		thisLock = new Object ();
	}

    void Start()
    {
        _transform = transform;
        
        SegmetId = -1;
        LastPassedSegment = 0;
        _rotate = GetComponent<RotateArPlanet>();
        SetActive(false);
        _rotate.SetLeftToRight();

        _collider = GetComponent<BoxCollider2D>();
        _collider.enabled = true;

        SegmentIndex = new float[4];
		// The array has four slots, so Indexes can have at most four children.
		Transform Indexes = transform.parent.parent.FindChild ("Indexes");
		for (int i = 0; i < Indexes.childCount; i++) {
			SegmentIndex [i] = Indexes.GetChild (i).position.x;
		}

        SegmentIndexCenter = new float[3];
        // Example: markers at x = 0, 2, 4, 6 give centers 1, 3 and 5.
        SegmentIndexCenter[0] = (SegmentIndex[0] + SegmentIndex[1]) / 2.0f;
        SegmentIndexCenter[1] = (SegmentIndex[1] + SegmentIndex[2]) / 2.0f;
        SegmentIndexCenter[2] = (SegmentIndex[2] + SegmentIndex[3]) / 2.0f;
    }

	/// <summary>
	/// A non-free type stops the home-check coroutine, so a farmer reassigned on its way back is
	/// not halted at IniPos, and restarts movement.
	/// </summary>
	public void SetSegment( int segmentid ,Type _type) {
		lock(thisLock)
		{
			if( _type != Type.free ) {
				StopCoroutine ("CheakDisToHome");
				_rotate.StartMoveAround();
            }
			type = _type;
			SegmetId = segmentid;
		}
	}

	public int GetSegment() {
		return SegmetId;
	}

	

	void Update() {
		// Depending on GetRotate(), markers are tested from 3 down to 1 with < or from 0 up to 3
		// with >, and the last passing test sets LastPassedSegment: with markers 0, 2, 4, 6 and
		// GetRotate() true, x = 1 passes all three tests and ends at 1.
		if (_rotate.GetRotate ()) {
			if (_transform.position.x < SegmentIndex [3]) {
				LastPassedSegment = 3;
				// At the target the farmer turns toward the segment's center, left to right when
				// still left of it, then starts the action for its type.
				if (SegmetId == 3) {
					if (_transform.position.x < SegmentIndexCenter [2]) {
						_rotate.SetLeftToRight ();
					} else {
						_rotate.SetRightToLEft ();
					}

					if (type == Type.kasht) {
						KAsht ();
					}
					if (type == Type.bardasht) {
						Bardasht ();
					}
				}
			}
			if (_transform.position.x < SegmentIndex [2]) {
				LastPassedSegment = 2;
				if (SegmetId == 2) {
					if (_transform.position.x < SegmentIndexCenter [1]) {
						_rotate.SetLeftToRight ();
					} else {
						_rotate.SetRightToLEft ();
					}

					if (type == Type.kasht) {
						KAsht ();
					}
					if (type == Type.bardasht) {
						Bardasht ();
					}
				}
			}
			if (_transform.position.x < SegmentIndex [1]) {
				LastPassedSegment = 1;
				if (SegmetId == 1) {
					if (_transform.position.x < SegmentIndexCenter [0]) {
						_rotate.SetLeftToRight ();
					} else {
						_rotate.SetRightToLEft ();
					}

					if (type == Type.kasht) {
						KAsht ();
					}
					if (type == Type.bardasht) {
						Bardasht ();
					}
				}
			}
		} else {
			if (_transform.position.x > SegmentIndex [0]) {
				LastPassedSegment = 1;
				if (SegmetId == 1) {
					if (_transform.position.x < SegmentIndexCenter [0]) {
						_rotate.SetLeftToRight ();
					} else {
						_rotate.SetRightToLEft ();
					}

					if (type == Type.kasht) {
						KAsht ();
					}
					if (type == Type.bardasht) {
						Bardasht ();
					}
				}
			}
			if (_transform.position.x > SegmentIndex [1]) {
				LastPassedSegment = 2;
				if (SegmetId == 2) {
					if (_transform.position.x < SegmentIndexCenter [1]) {
						_rotate.SetLeftToRight ();
					} else {
						_rotate.SetRightToLEft ();
					}

					if (type == Type.kasht) {
						KAsht ();
					}
					if (type == Type.bardasht) {
						Bardasht ();
					}
				}
			}
			if (_transform.position.x > SegmentIndex [2]) {
				LastPassedSegment = 3;
				if (SegmetId == 3) {
					if (_transform.position.x < SegmentIndexCenter [2]) {
						_rotate.SetLeftToRight ();
					} else {
						_rotate.SetRightToLEft ();
					}

					if (type == Type.kasht) {
						KAsht ();
					}
					if (type == Type.bardasht) {
						Bardasht ();
					}
				}
			}
			// Segment 4 lies past the last marker, so it has no center and no turn.
			if( _transform.position.x > SegmentIndex [3] ) {
				LastPassedSegment = 4;
				if (SegmetId == 4) {
					if (type == Type.kasht) {
						KAsht ();
					}
					if (type == Type.bardasht) {
						Bardasht ();
					}
				}
			}
		}
    }

    public int GetId()
    {
        return Id;
    }

    /// <summary>
    /// SetSegment must come first: from home (LastPassedSegment 0) a target of 2 gives left to
    /// right, while a target at or below the last passed segment gives right to left.
    /// </summary>
    public void StartKAsht()
    {
        SetActive(true);
        _rotate.StartMoveAround();
        _animation.FarmerRun();
        if (SegmetId > LastPassedSegment)
        {
            _rotate.SetLeftToRight();
        }
        else
        {
            _rotate.SetRightToLEft();
        }
    }

    public void StartBardasht()
    {
        _animation.FarmerRun();
        SetActive(true);
        _rotate.StartMoveAround();
        if (SegmetId > LastPassedSegment)
        {
            _rotate.SetLeftToRight();
                                               
        }
        else
        {
            _rotate.SetRightToLEft();
        }
    }

    /// <summary>
    /// Runs each frame until the farmer is left of IniPos, then stops it, faces it left to right,
    /// idles it and resets LastPassedSegment to 0; it is started by name so the by-name
    /// StopCoroutine calls can cancel it.
    /// </summary>
    IEnumerator CheakDisToHome()
    {
        bool cond = true;
        while (cond)
        {
            if (_transform.position.x - IniPos.position.x < 0)
            {
                _rotate.StopMoveAroundn();
                _rotate.SetLeftToRight();
                SetActive(false);
                LastPassedSegment = 0;
                cond = false;
            }
            yield return null;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
    }

    void OnTriggerExit2D(Collider2D other)
    {
    }

    private void SetActive(bool Active)
    {
        if (Active)
        {
			FirstTimeColided = false;
            _rotate.HideBuilder(true);
        }
        else
        {
            _animation.GoIdle();
        }

    }

    /// <summary>
    /// The finish handler runs 2.0 seconds later; Bardasht waits 3.5.
    /// </summary>
    private void KAsht( ) {
		type = Type.kashting;
        
        
		_rotate.StopMoveAroundn();
        if (Farmer_ReachToSegment_Kasht_Event != null)
        {
            Farmer_ReachToSegment_Kasht_Event(SegmetId, FarmerFarmId);
        }
        MyTime.IInvoke(() =>
        {
            InvokeKashtFinished();
        }, 2.0f);
        _animation.FarmerKasht();
    }

    void Bardasht()
    {
		type = Type.bardashtig;
        _rotate.StopMoveAroundn();
        if (Farmer_ReachToSegment_Bardasht_Event != null)
        {
            Farmer_ReachToSegment_Bardasht_Event(SegmetId, FarmerFarmId);
        }
        
		// Tree segments get the tree animation tinted with that farm's seed color; others get the
		// plain bardasht animation.
		if (FarmerFarmId == 1)
		{
			if (ImplantManager.Instance.IsSegmentATree(SegmetId)) {

				Color treeColor = ImplantManager.Instance.GetSegmentColor(SegmetId);
                MonoBehaviour.print("FC" + treeColor);
				_animation.FarmerBardashtTree(treeColor);
			} else {
				_animation.FArmerBardasht();
			}
		}
		else if (FarmerFarmId == 2)
		{
			if (ImplantManager2.Instance.IsSegmentATree(SegmetId))
			{

				Color treeColor = ImplantManager2.Instance.GetSegmentColor(SegmetId);
				_animation.FarmerBardashtTree(treeColor);
			}
			else {
				_animation.FArmerBardasht ();
			}
		}
		else  if( FarmerFarmId == 3) {
			if (ImplantManager3.Instance.IsSegmentATree(SegmetId))
			{

				Color treeColor = ImplantManager3.Instance.GetSegmentColor(SegmetId);
				_animation.FarmerBardashtTree(treeColor);
			}
			else {
				_animation.FArmerBardasht ();
			}
		}
		else {
			if (ImplantManager4.Instance.IsSegmentATree(SegmetId))
			{

				Color treeColor = ImplantManager4.Instance.GetSegmentColor(SegmetId);
				_animation.FarmerBardashtTree(treeColor);
			}
			else {
				_animation.FArmerBardasht ();
			}
		}

        MyTime.IInvoke(() =>
        {
            InvokeBardashtFinished();
        }, 3.5f);
    }

    /// <summary>
    /// The completion event fires before SetSegment(-1) so it still carries the real segment id;
    /// FarmerFreeEvent fires last, so a listener that reassigns this farmer stops the just-started
    /// coroutine through SetSegment.
    /// </summary>
    private void InvokeKashtFinished()
    {
        if (Farmer_ReachToSegment_KashtComplete_Event != null)
        {
            Farmer_ReachToSegment_KashtComplete_Event(SegmetId, FarmerFarmId);
        }
        SetSegment(-1, Type.free);
        BackToHome();
        StopCoroutine("CheakDisToHome");
        StartCoroutine("CheakDisToHome");
        if (FarmerFreeEvent != null)
        {
            FarmerFreeEvent(FarmerFarmId);
        }    
    }

    private void InvokeBardashtFinished()
    {
        if ( Farmer_ReachTosegment_BardashtCOmplete_Event != null)
        {
            Farmer_ReachTosegment_BardashtCOmplete_Event(SegmetId, FarmerFarmId);
        }
        SetSegment(-1, Type.free);
        BackToHome();
        StopCoroutine("CheakDisToHome");
        StartCoroutine("CheakDisToHome");
        if (FarmerFreeEvent != null)
        {
            FarmerFreeEvent(FarmerFarmId);
        }

		AudioManager.Instance.PlayEffect (catchproduct, audio, 0.6f, true);
    }

    private void BackToHome()
    {
        _rotate.SetRightToLEft();
		_animation.FarmerRun();
        _rotate.StartMoveAround();
    }

}
