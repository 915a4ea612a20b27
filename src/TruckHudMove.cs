/*
 * Moves a HUD vehicle icon horizontally from StartPOs to EndPos and back, keeping the y it had at
 * Awake. StartTruck begins a round trip of _time seconds. Update lerps the x outward during the
 * first half, a MyTime.IInvoke callback at _time/2 flips the direction and mirrors the icon, and a
 * second callback at _time stops it. A Trip counter makes callbacks from an earlier trip return
 * without acting, so restarting mid-trip is not cut short. The coroutines Move, Move1 and Move2
 * drive the same back-and-forth motion frame by frame, separately from the Update path.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TruckHudMove : MonoBehaviour {
	/// <summary>
	/// Only the x of each endpoint's anchoredPosition is used; y always comes from Ybackup.
	/// </summary>
	public RectTransform StartPOs ;
	public RectTransform EndPos ;
	private RectTransform thisTransform ;
	/// <summary>
	/// Captured in Awake before any movement, so every path writes this y back.
	/// </summary>
	private float Ybackup ;
	public Text valueText ;
	/// <summary>
	/// Parent object of valueText, shown and hidden together with it. It is set in Start only when
	/// valueText is assigned, and StartTruck(float, int) uses both without a null check.
	/// </summary>
	private GameObject Value ;
	// Use this for initialization
	void Awake () {
		thisTransform =GetComponent<RectTransform>();
		Ybackup = thisTransform.anchoredPosition.y ;
	}
	/// <summary>
	/// True on the outbound leg from StartPOs to EndPos and false on the return leg; Update and
	/// Move pick their direction from it.
	/// </summary>
	bool ISRaft =false ;
	
	Vector3 LastPos =new Vector3(0,0,0) ;
	float StartTime ;
	float PouseTime;
	bool IsActive = false;
	float TotalTime ;
	Animator _Animator ;
	float rate ;
	float progress ;
	// Counts the trips, so the timers of an earlier trip leave a later one alone.
	int Trip ;
	void Start () {
		if (valueText){
			Value = valueText.transform.parent.gameObject ;
		}
		
		print (name) ;
		_Animator = GetComponent <Animator>();
		// After 0.2 s the object is switched on, off and on again. Each activation runs OnEnable,
		// which sends Play again if a trip is already active.
		MyTime.IInvoke (()=>{
			gameObject.SetActive (true) ;
			gameObject.SetActive (false) ;
			gameObject.SetActive (true) ;
		},0.2f);
	} 
	
	
	
	void Update () {

		if (IsActive) {
			// progress runs from 0 to 1 over each half trip. It is not clamped, so Lerp stops at the
			// endpoint if a frame overshoots.
			progress += Time.deltaTime * rate ;

			if (ISRaft) {
				Vector2 pos = Vector2.Lerp (StartPOs.anchoredPosition , EndPos.anchoredPosition , progress) ;
				thisTransform.anchoredPosition = new Vector3 (pos.x , Ybackup , 0);
			} else {

				Vector2 pos = Vector2.Lerp(EndPos.anchoredPosition,StartPOs.anchoredPosition, progress) ;
				thisTransform.anchoredPosition = new Vector3 (pos.x , Ybackup , 0);

			}
		} else {
			progress = 0 ;
		}
	}
	/// <summary>
	/// Starts a round trip that shows value on the label. Rotations are reset first, so a trip
	/// started while mirrored begins facing forward.
	/// </summary>
	public void StartTruck (float _time , int value) {

		IsActive = true ;

		thisTransform.rotation = Quaternion.Euler (0,0,0);
		// This child under "Image" is reset to zero rotation at each stage, so it is not mirrored
		// when the body turns 180° on Y.
		thisTransform.FindChild ("Image").GetChild (0).GetComponent<RectTransform>().rotation = Quaternion.Euler (0,0,0);
		Value.SetActive (true) ;
		valueText.enabled = true ;
		ISRaft = true ;
		StartTime = Time.time ;
		TotalTime = _time ;
		// Each leg takes half the total time. For example, _time 6 gives rate 1/3, so progress reaches
		// 1 after 3 s.
		rate = 1.0f / (TotalTime / 2) ;
		if (_Animator) {
			_Animator.SetTrigger ("Play");
		}
		// At the halfway point the direction flips, progress resets, and the body is mirrored around Y.
		int trip = ++Trip ;
		MyTime.IInvoke (()=>{
			if (trip != Trip) return ;
			ISRaft = false ;
			progress = 0 ;
			thisTransform.rotation = Quaternion.Euler (0,180,0);
			if (valueText) {
				thisTransform.FindChild ("Image").GetChild (0).GetComponent<RectTransform>().rotation = Quaternion.Euler (0,0,0);
			}} , _time/2);
		// At the end the vehicle stops, the amount label is hidden and the animator returns to
		// idle. Update resets progress while inactive.
		MyTime.IInvoke (()=>{
			if (trip != Trip) return ;
			ISRaft = false ;
			IsActive = false ;
			thisTransform.rotation = Quaternion.Euler (0,0,0);
			if (valueText) {
				thisTransform.FindChild ("Image").GetChild (0).GetComponent<RectTransform>().rotation = Quaternion.Euler (0,0,0);
				Value.SetActive (false) ;
				valueText.enabled = false ;
			}
			if (_Animator) {
				_Animator.SetTrigger ("Idle");
			}
		}
		, _time);
		// The label text is set after the timers are scheduled; they only fire later, so the order
		// does not matter.
		valueText.text = value.ToString () ;
	}
	
	/// <summary>
	/// Same round trip as the overload above, but without the amount label or the child image
	/// reset, so it does not need valueText.
	/// </summary>
	public void StartTruck (float _time) {
		
		IsActive = true ;
		ISRaft = true ;
		StartTime = Time.time ;
		TotalTime = _time ;
		rate = 1.0f / (TotalTime / 2) ;
		if (_Animator) {
			_Animator.SetTrigger ("Play");
		}
		int trip = ++Trip ;
		MyTime.IInvoke (()=>{
			if (trip != Trip) return ;
			ISRaft = false ;
			progress = 0 ;
			thisTransform.rotation = Quaternion.Euler (0,180,0);
		} , _time/2);
		MyTime.IInvoke (()=>{
			if (trip != Trip) return ;
			ISRaft = false ;
			IsActive = false ;
			thisTransform.rotation = Quaternion.Euler (0,0,0);
			if (_Animator) {
				_Animator.SetTrigger ("Idle");
			}
		}
		, _time);

	}
	
	/// <summary>
	/// Outbound leg: lerps from Start to End over time seconds, then starts Move2 for the return
	/// over the same duration and keeps its handle in Move22.
	/// </summary>
	IEnumerator Move1 (Vector3 Start , Vector3 End, float time)
	{
		Move1IsEnabled = true ;
		ISRaft = true ;
		float i = 0.0f;
		float rate = 1.0f / time ;
		while (i < 1.0f)
		{
			Move1IsEnabled = true;
			i += Time.deltaTime * rate ;
			thisTransform.rotation = Quaternion.Euler (0,0,0);
			if (!_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_1") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_2") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_3") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_jel_4") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_1") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_2") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_3") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_4") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_5") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_6")) {
				_Animator.SetTrigger ("Play");
			}
			Vector2 Delta = Vector2.Lerp (Start, End, i);
			thisTransform.anchoredPosition = new Vector3(Delta.x,Ybackup,0) ;
			yield return null;
		}
		// After the loop, the icon is placed at End.x.
		thisTransform.anchoredPosition = new Vector3(End.x,Ybackup,0) ;
		Move1IsEnabled = false;
		Move22 =StartCoroutine (Move2 (EndPos.anchoredPosition , StartPOs.anchoredPosition,time));
	}
	
	Coroutine Move11;
	Coroutine Move22;
	bool Move1IsEnabled;
	bool Move2IsEnabled;
	/// <summary>
	/// Return leg: mirrors the body before it moves, keeps the child image unmirrored when there is
	/// a label, lerps back over time seconds, places the icon at End.x, and then calls StopTheCAr.
	/// </summary>
	IEnumerator Move2 (Vector3 Start , Vector3 End, float time)
	{
		Move2IsEnabled = true;
		ISRaft = false ;
		float i = 0.0f;
		float rate = 1.0f / time ;
		thisTransform.rotation = Quaternion.Euler (0,180,0);
		if (valueText) {
			thisTransform.FindChild ("Image").GetChild (0).GetComponent<RectTransform>().rotation = Quaternion.Euler (0,0,0);
		}
		while (i < 1.0f)
		{
			Move2IsEnabled = true ;
			i += Time.deltaTime * rate;
			thisTransform.rotation = Quaternion.Euler (0,180,0);
			if (!_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_1") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_2") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_3") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_jel_4") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_1") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_2") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_3") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_4") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_5") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_6")) {
				_Animator.SetTrigger ("Play");
			}
			Vector2 Delta = Vector2.Lerp (Start, End, i);
			thisTransform.anchoredPosition = new Vector3(Delta.x,Ybackup,0) ;
			yield return null;
		}
		Move2IsEnabled = false ;
		thisTransform.anchoredPosition = new Vector3(End.x,Ybackup,0) ;
		StopTheCAr ();
	}
	
	
	
	/// <summary>
	/// One leg per run. When the outbound leg finishes, it shows the label, mirrors the body and
	/// starts itself again from EndPos to StartPOs over TotalTime/2, so TotalTime must be set
	/// first. The return leg ends by calling StopTheCAr.
	/// </summary>
	IEnumerator Move(Vector3 start, Vector3 End, float time) 
	{
		float i = 0.0f;
		float rate = 1.0f / time ;
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			if (ISRaft) {
				thisTransform.rotation = Quaternion.Euler (0,0,0);
			} else {
				thisTransform.rotation = Quaternion.Euler (0,180,0);
			}
			if (!_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_1") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_2") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_hel_3") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_jel_4") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_1") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_2") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_3") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_4") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_5") ||
			    !_Animator.GetCurrentAnimatorStateInfo(0).IsName ("HUD_car_6")) {
				_Animator.SetTrigger ("Play");
			}
			Vector2 Delta = Vector2.Lerp (start, End, i);
			thisTransform.anchoredPosition = new Vector3(Delta.x,Ybackup,0) ;
			yield return null;
		}
		if (ISRaft) {
			if (valueText) {
				valueText.enabled = true;
				Value.SetActive (true);
			}

			ISRaft = false ;
			thisTransform.rotation = Quaternion.Euler (0,180,0);
			if (valueText) {
				thisTransform.FindChild ("Image").GetChild (0).GetComponent<RectTransform>().rotation = Quaternion.Euler (0,0,0);
				
			}
            StartTime = Time.time;
            StartCoroutine(Move(EndPos.anchoredPosition, StartPOs.anchoredPosition, TotalTime/2));
			
		} else {
			StopTheCAr ();
		}
	}
	
	void StopTheCAr () {
	}
	
	/// <summary>
	/// Re-sends Play when the object is re-enabled during an active trip, so the vehicle animation
	/// resumes while the icon is still moving.
	/// </summary>
	void OnEnable() {

		if (IsActive) {
			if (_Animator) {
				_Animator.SetTrigger ("Play") ;
			}
		}
	}
}
