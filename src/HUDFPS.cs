using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	
	private float accum;
	private int frames;
	private float timeleft;

	public Text TotalAlocated;
	public Text TotalReserved;
	public Text TotalUnused;
	
	// Use this for initialization
	void Start()
	{
		// Turns itself off when no GUIText is attached, so Update never runs without a text
		// target.
		if( !guiText )
		{
			print("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update()
	{
		// A paused game (timeScale 0, so deltaTime 0) has no rate: its frames are not counted.
		if (Time.deltaTime == 0)
			return;
		timeleft -= Time.deltaTime;
		// Adds each frame's instantaneous rate scaled by timeScale.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			guiText.text = System.String.Format("{0:F2} FPS",fps);
			
			// Below 10 shows red, 10 up to 30 yellow, 30 and above green.
			if(fps < 10)
				guiText.material.color = Color.red;
			else 
				if(fps < 30)
					guiText.material.color = Color.yellow;
			else
				guiText.material.color = Color.green;

			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;

			// 1048576 bytes are one MB, so 52428800 bytes show as "50.00 MB".
			TotalAlocated.text = (Profiler.GetTotalAllocatedMemory() / 1048576F).ToString("F2") + " MB";
			TotalReserved.text = (Profiler.GetTotalReservedMemory() / 1048576F).ToString("F2") + " MB";
			TotalUnused.text = (Profiler.GetTotalUnusedReservedMemory() / 1048576F).ToString("F2") + " MB";

				
		}
	}
}
