/*
 * Runs a minutes-and-seconds game clock that advances once per whole second of Time.time and
 * animates an odometer-style display. Each digit column is a RectTransform strip that scrolls 60
 * units down per step; when a column rolls over, it swaps to its backup strip, placed 60 units
 * above, so the scroll can continue. The clock also fires static Gold, Silver and Bronze events,
 * in that order, when it reaches each stored target time. StopTime swallows a number of ticks, and
 * SetStartTimeCounting restarts the count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class GameTimeManager : MonoBehaviour {

	public Text GameTime;
	/// <summary>
	/// Each digit has a primary and a backup strip; the Active field points at the one currently
	/// scrolling into view and flips between the pair on roll-over.
	/// </summary>
	public RectTransform FirstDigit;
	public RectTransform FirstDigit_BackUp;
	private RectTransform ActiveFirstDisgit;
	public RectTransform SecondDigit;
	public RectTransform SecondDigit_backUp;
	private RectTransform ActiveSecondDigit;

	public RectTransform ThirdDigit;
	public RectTransform ThirdDigit_backUp;
	private RectTransform ActiveThirdDigit;

	public RectTransform FourDigit;
	public RectTransform FourDigit_backUp;
	private RectTransform ActiveFourDigit;

	/// <summary>
	/// Sec starts at -1 so the first tick makes it 0 without scrolling the display.
	/// </summary>
	private int Sec;
	private int Min;
	/// <summary>
	/// Both hold truncated Time.time; a tick only happens on frames where they differ.
	/// </summary>
	private int CurTime;
	private int lastCurTime;

	//Golden inputs
	private int GoldSec;
	private int GoldMin;

	private	int SilverSec;
	private int SilverMin;

	private int BronzeSec;
	private int BronzeMin;

	public static System.Action GoldTimeFinished;
	public static System.Action SilverTimeFinished;
	public static System.Action BronzeTimeFinsished;

	private bool ReachGold = false;
	private bool ReachSilver = false;
	private bool ReachBronze = false;

	/// <summary>
	/// Count of upcoming ticks to skip: StopTime sets 20, so the clock holds for 20 seconds unless
	/// PlayTime clears it.
	/// </summary>
	public int Magic;
	bool FirstTouch = true;
	/// <summary>
	/// Every active strip starts at y = 270, the resting position that the scroll coroutines move
	/// from.
	/// </summary>
	void Start () {
		ActiveFirstDisgit = FirstDigit;
		ActiveSecondDigit = SecondDigit;
		ActiveThirdDigit = ThirdDigit;
		ActiveFourDigit = FourDigit;
		ActiveFirstDisgit.anchoredPosition = new Vector2(ActiveFirstDisgit.anchoredPosition.x,270f);
		ActiveSecondDigit.anchoredPosition = new Vector2(ActiveSecondDigit.anchoredPosition.x,270f);
		ActiveThirdDigit.anchoredPosition = new Vector2(ActiveThirdDigit.anchoredPosition.x,270f);
		ActiveFourDigit.anchoredPosition = new Vector2(ActiveFourDigit.anchoredPosition.x,270f);

		Sec = -1;
		Min = 0;
	}
	public void GetGoldenTimes(out int min, out int sec)
	{
		min = GoldMin;
		sec = GoldSec;
	}
	public void GetSilverTimes(out int min, out int sec)
	{
		min = SilverMin;
		sec = SilverSec;
	}
	public void GetBronzTimes(out int min, out int sec)
	{
		min = BronzeMin;
		sec = BronzeSec;
	}
	public void SetGoldenTime(int time)
	{

		// Splits a total in seconds, e.g. 125 gives GoldSec 5 and GoldMin 2.
		GoldSec = time % 60;
		GoldMin = time /60;
	}
	public void SetSilverTime(int time)
	{
		SilverSec = time % 60;
		SilverMin = time /60;
	}
	public void SetBronzeTime(int time)
	{
		BronzeSec = time % 60;
		BronzeMin = time /60;
	}
	public string GetCurrentTime()
	{
		// Not zero-padded: 2 minutes 5 seconds reads "2 : 5".
		return Min.ToString()  +" : " + Sec.ToString();
	}
	public int GetCurrentMin()
	{
		return Min;
	}
	public int GetCurrentSec()
	{
		return Sec;
	}

	public void SetStartTimeCounting(bool trigger)
	{
		// Only the clock is reset; medal flags stay set, so events already fired do not fire
		// again.
		enabled = trigger;
		Sec = -1;
		Min = 0;
	}
	public void StopTime()
	{
		Magic = 20;
	}
	public void PlayTime()
	{
		Magic = 0;
	}
	void LateUpdate () {
		if(enabled == true)
		{	
			CurTime = (int)Time.time; 
			if(CurTime != lastCurTime)
			{   
				if(Magic >= 1)
				{
					// A skipped tick still updates lastCurTime, so each skipped second costs
					// exactly one unit of Magic.
					Magic--;
					lastCurTime = CurTime;
					return;
				}
				++Sec;
				if(Sec != 0)
				{
					Each_Sec();
				}
				if(Sec == 60)
				{   
					// At 60 seconds the tens strip swaps and the minutes strip scrolls before Sec
					// wraps to 0 below.
					Reset_Each_sec();
					Each_59_Sec();
					print(Min);
					// The condition reduces to Min % 10 == 9, the minute before the
					// tens-of-minutes column rolls over.
					if(((Min%10)%9) == 0 && (Min%10) !=0)
					{
						Each_599_Sec();
					}
				}
				if(Sec == 60)
				{
					Sec = 0;
					Min++;
					if(Min%10 == 0)
					{   
						Each_600_Sec();
					}
					if(Min == 60)
					{
						// After an hour, the first scene in the build list is loaded.
						Application.LoadLevel(0);
					}
				}
				// Tens of seconds roll over at 10 to 50; 60 was already reset to 0 above, so it
				// does not trigger twice.
				if(Sec%10 == 0 && Sec!= 0)
				{
					Reset_Each_sec();
				}
				// The else-if chain checks silver only after gold has fired, and bronze only after
				// silver; matches must be exact, and unset targets are 0:0.
				if(ReachGold == false)
				{
					if(Min == GoldMin && Sec == GoldSec)
					{
						if(GoldTimeFinished != null)
						{
							GoldTimeFinished();
						}
						print("Gold finshed");
						ReachGold = true;
					}
				}
				else if(ReachSilver == false)
				{
					if(Min == SilverMin && Sec == SilverSec)
					{
						if(SilverTimeFinished != null)
						{
							SilverTimeFinished();
						}
						print("silver finshed");
						ReachSilver = true;
					}
				}
				else if(ReachBronze == false)
				{
					if(Min == BronzeMin && Sec == BronzeSec)
					{
						if(BronzeTimeFinsished != null)
						{
							BronzeTimeFinsished();
						}
						print("bronze finshed");
						ReachBronze = true;
					}
				}
			}
			lastCurTime = CurTime; 
		}
	}
	void Each_Sec()
	{
		StartCoroutine(secCo(ActiveFirstDisgit,ActiveFirstDisgit.anchoredPosition.y , ActiveFirstDisgit.anchoredPosition.y - 60f,0.5f));
	}
	void Reset_Each_sec()
	{  
		if(ActiveFirstDisgit == FirstDigit_BackUp)
		{
			ActiveFirstDisgit = FirstDigit;
		}
		else
		{
			ActiveFirstDisgit = FirstDigit_BackUp;
		}
		ActiveFirstDisgit.gameObject.SetActive(true);
		ActiveFirstDisgit.anchoredPosition = new Vector2(ActiveFirstDisgit.anchoredPosition.x,330f);
		// The new strip moves from 330 down to 270 while the tens strip also drops one step.
		StartCoroutine(secCo(ActiveFirstDisgit,ActiveFirstDisgit.anchoredPosition.y , ActiveFirstDisgit.anchoredPosition.y - 60f,0.5f));
		StartCoroutine(secCo(ActiveSecondDigit,ActiveSecondDigit.anchoredPosition.y , ActiveSecondDigit.anchoredPosition.y - 60f,0.5f));
	}
	IEnumerator secCo (RectTransform rect, float start , float end , float time)
	{
		float i = 0f;
		// rate turns elapsed time into a 0-to-1 fraction, so 0.5 seconds gives rate 2.
		float rate = 1f / time;
		while(i < 1f)
		{   
			// Coroutines keep running on a disabled behaviour, so a scroll freezes in place while
			// the clock is off.
			if (enabled == true)
			{
				i += Time.deltaTime * rate;
				float delta = Mathf.Lerp(start , end , i);
				rect.anchoredPosition = new Vector2(rect.anchoredPosition.x,delta);
			}
			yield return null;
		}
	}
	void Each_10_Sec()
	{
		if(ActiveFirstDisgit == FirstDigit_BackUp)
		{
			FirstDigit.gameObject.SetActive(false);
		}
		else
		{
			FirstDigit_BackUp.gameObject.SetActive(false);
		}

		print("10 sEc");
	}
	void Each_59_Sec()
	{
		StartCoroutine(secCo(ActiveSecondDigit,ActiveSecondDigit.anchoredPosition.y , ActiveSecondDigit.anchoredPosition.y - 60f,0.5f));
		if(ActiveSecondDigit == SecondDigit_backUp)
		{
			ActiveSecondDigit = SecondDigit;
		}
		else
		{
			ActiveSecondDigit = SecondDigit_backUp;
		}
		ActiveSecondDigit.gameObject.SetActive(true);
		// Same swap as for the tens of seconds, applied to the minutes strip, which then pushes
		// the tens-of-minutes strip one step.
		ActiveSecondDigit.anchoredPosition = new Vector2(ActiveSecondDigit.anchoredPosition.x,330f);
		StartCoroutine(secCo(ActiveSecondDigit,ActiveSecondDigit.anchoredPosition.y , ActiveSecondDigit.anchoredPosition.y - 60f,0.5f));
		StartCoroutine(secCo(ActiveThirdDigit,ActiveThirdDigit.anchoredPosition.y , ActiveThirdDigit.anchoredPosition.y - 60f,0.5f));
	}
	void Each_60_Sec()
	{   
		if(ActiveSecondDigit == SecondDigit_backUp)
		{
			SecondDigit.gameObject.SetActive(false);
		}
		else
		{
			SecondDigit_backUp.gameObject.SetActive(false);
		}
	}
	void Each_599_Sec()
	{
		print(" Each_599_Sec");
		StartCoroutine(secCo(ActiveThirdDigit,ActiveThirdDigit.anchoredPosition.y , ActiveThirdDigit.anchoredPosition.y - 60f,0.5f));
		if(ActiveThirdDigit == ThirdDigit_backUp)
		{
			ActiveThirdDigit = ThirdDigit;
		}
		else
		{
			ActiveThirdDigit = ThirdDigit_backUp;
		}
		ActiveThirdDigit.gameObject.SetActive(true);
		ActiveThirdDigit.anchoredPosition = new Vector2(ActiveThirdDigit.anchoredPosition.x,330f);
		StartCoroutine(secCo(ActiveThirdDigit,ActiveThirdDigit.anchoredPosition.y , ActiveThirdDigit.anchoredPosition.y - 60f,0.5f));
		StartCoroutine(secCo(ActiveFourDigit,ActiveFourDigit.anchoredPosition.y , ActiveFourDigit.anchoredPosition.y - 60f,0.5f));
	}
	void Each_600_Sec()
	{
		print("each 600");
	}
}
