using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// Pop-up error window; starts hidden and scales in and out when shown.
/// </summary>
public class Error : MonoBehaviour
{
	public static Error Insatnce;
	public Text ErrorText;
	// Counts the openings, so the timers of an earlier one leave a later one alone.
	private int Opened;

	private void Awake(){
		Insatnce = this;
	}

	// Use this for initialization
	void Start ()
	{
		gameObject.SetActive(false);
	}

	private void ACtivateWindoes(){
		gameObject.SetActive(true);
		StartCoroutine(ScaleUp(transform,Vector3.zero,Vector3.one,0.15f));
	}
	
	private void DeaCtivateWindows() {
		StartCoroutine(ScaleUp(transform,Vector3.one,Vector3.zero,0.15f));
		// Deactivated after 0.2 seconds, just past the 0.15 second shrink, so the scale-down can
		// finish; unless it was opened again meanwhile.
		int opening = Opened;
		MyTime.IInvoke(()=>{
			if (opening == Opened)
				gameObject.SetActive(false);
		},0.2f);
	}

	private IEnumerator ScaleUp(Transform trans,Vector3 from,Vector3 to , float time, Action callback = null){
		float i=0;
		// Progress i runs from 0 to at least 1 over time seconds; the last step can overshoot 1.
		float rate = 1/time;
		while(i<1){
			i += MyTime.DeltaTime * rate;
			Vector3 Delta = Vector3.Lerp(from,to,i);
			trans.localScale = new Vector3(Delta.x,Delta.y,Delta.z);
			yield return null;
		}
		
		if(callback != null){
			callback();
		}
	}

	public void ConnectionError(){
		ACtivateWindoes();
		// Persian text is passed through LogicalToVisual so it draws in the right order in Unity
		// UI.
		ErrorText.text = NBidi.NBidi.LogicalToVisual("خطا در برقراری ارتباط");

		// Closes itself 2 seconds after the last opening.
		int opening = ++Opened;
		MyTime.IInvoke(()=>{
			if (opening == Opened)
				DeaCtivateWindows();
		},2);
	}
}
