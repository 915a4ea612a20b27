/*
 * Runs a purchase dialog for two power-ups: index 0 freezes game time and index 1 lifts the
 * storage capacity check. Clecked selects an unlocked option, which pauses the game through Pouse
 * and fills the shared dialog. OnCancelClicked or OnBuyButtonClicked then closes the dialog and
 * resumes. A successful buy spends through MoneyManager. The freeze stops GameTime and restarts it
 * after TimeDuration through MyTime.IInvoke, while the storage option calls Repository and locks
 * itself. IsSelected and the Lock flags decide which branch a click takes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PowerUpManager : MonoBehaviour
{

	
	/// <summary>
	/// Prices shown in the dialog and spent by OnBuyButtonClicked.
	/// </summary>
	private const int CostTime = 2;
	private const int CostAnbar = 2;
	private const int TimeDuration = 20;

	/// <summary>
	/// Dialog texts go through NBidi.NBidi.LogicalToVisual before display, so the right-to-left
	/// script appears in visual order.
	/// </summary>
	private string TimeFreezDis = "آیا مایلید زمان را به مدت 20 ثانیه\n متوقف کنید؟";
	private string AnbarInfinityDis = "آیا مایلید ظرفیت انبار را برای این مرحله\n بی نهایت کنید؟";
	private string TimeTitle = "ماشین زمان";
	private string AnbarTitle = "انبار جادویی";

	public GameObject [] Glow;
	private bool[] IsSelected;
	private Vector3 [] DEfoultScales;
	public RectTransform[] PowerUps;
	public GameObject OkScreenRoot;
	public Sprite OkScreen_Time_Logo;
	public Sprite OkScreen_Anbar_Logo;
	public Text Title;
	public Text Discription;
	public Text Cost;
	public Image LogoImage;
	public GameTimeManager GameTime;

	private bool Lockk0 = false;
	private bool Lockk1 = false;
	public GameObject[] FrozenIcons;
	
	public GameObject InfinityAnbarLogo;

	public GameObject[] Takhteback;


	// Use this for initialization
	void Start ()
	{
		// Both arrays hold exactly two entries, so only indexes 0 and 1 are valid, and PowerUps
		// needs at least two elements here.
		DEfoultScales = new Vector3[2];
		IsSelected = new bool[2];


		DEfoultScales[0] = PowerUps[0].localScale;
		DEfoultScales[1] = PowerUps[1].localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
		

	}

    public void OnCancelClicked()
	{
		OkScreenRoot.SetActive(false);
		Pouse.Instance.ResumeLogic();
		SetDeSelected(0);
		SetDeSelected(1);


	}

    public void OnBuyButtonClicked()
	{
		// Resumes before spending, so the pause from SetSelected ends whatever the purchase
		// outcome. Anything other than a selected freeze, including no selection at all, is
		// handled as the storage purchase.
		Pouse.Instance.ResumeLogic();
		if (IsSelected[0])
		{
			if (MoneyManager.Instance.TrySpend(CostTime))
			{
                OkScreenRoot.SetActive(false);
                FrozenIcons[0].SetActive(true);
                FrozenIcons[1].SetActive(true);
                JuiceUp.Instance.FillImage(FrozenIcons[0].transform.GetChild(0).GetComponent<Image>(),
                                           TimeDuration, true, true);
                // Lockk0 blocks reselecting the freeze while it runs; after 20 seconds time
                // restarts, the freeze is deselected and its button is hidden.
                GameTime.StopTime();
                Lockk0 = true;
                MyTime.IInvoke(() =>
                 {
                     GameTime.PlayTime();
                     SetDeSelected(0);
                     PowerUps[0].parent.gameObject.SetActive(false);
                     Takhteback[0].SetActive(false);
                     if (!Takhteback[1].activeSelf)
                     {
                         Takhteback[1].SetActive(true);
                     }  
                     else
                     {
                         Takhteback[1].SetActive(false);
                     }

                     FrozenIcons[0].SetActive(false);
                     FrozenIcons[1].SetActive(false);
                }, TimeDuration);
            }
			else
			{
				OkScreenRoot.SetActive(false);
				SetDeSelected(0);
				SetDeSelected(1);
			}
		}
		else
		{
			if (MoneyManager.Instance.TrySpend(CostAnbar))
			{
				OkScreenRoot.SetActive(false);
				PowerUps[1].parent.gameObject.SetActive(false);
				Takhteback[0].SetActive(false);
				// Hides the first back panel and flips the visibility of the second.
				if (!Takhteback[1].activeSelf)
				{
					Takhteback[1].SetActive(true);
				}
				else
				{
					Takhteback[1].SetActive(false);
				}

				InfinityAnbarLogo.SetActive(true);
				Repository.Instance.ForceNotToCheakCApacity();
                   // Nothing in this class clears Lockk1, so the storage option cannot be selected
                   // again once bought.
                   Lockk1 = true;
			}
			else
			{
				OkScreenRoot.SetActive(false);
				SetDeSelected(0);
				SetDeSelected(1);
			}
			
			 
			
		}

	}

	void CreateForTime()
	{
        Title.text =  NBidi.NBidi.LogicalToVisual(TimeTitle);
		Discription.text = NBidi.NBidi.LogicalToVisual(TimeFreezDis);
		Cost.text = CostTime.ToString();
		LogoImage.sprite = OkScreen_Time_Logo;
		OkScreenRoot.SetActive(true);
	}

	void CreateForAnbar()
	{
        Title.text =  NBidi.NBidi.LogicalToVisual(AnbarTitle);
		Discription.text = NBidi.NBidi.LogicalToVisual(AnbarInfinityDis);
		Cost.text = CostAnbar.ToString();
		LogoImage.sprite = OkScreen_Anbar_Logo;
		OkScreenRoot.SetActive(true);
	}

	IEnumerator ScaleUp(RectTransform rect, Vector3 from, Vector3 to, float time)
	{
		// i runs from 0 to 1 at 1/time per second. With time 0.15 the rate is about 6.67, which
		// takes about 9 frames at 60 frames per second. Time.deltaTime is zero while timeScale is
		// 0, so scaling stalls during a pause.
		float i = 0.0f;
		float rate = 1.0f / time;
		while (i < 1.0f)
		{

			i += Time.deltaTime * rate;
			Vector3 Delta = Vector3.Lerp(from, to, i);
			rect.localScale = new Vector3(Delta.x, Delta.y, Delta.z);
			yield return null;
		}
	}

	public void Clecked(int index)
	{

		// Any index other than 0 is checked against Lockk1, and an index above 1 then throws
		// inside SetSelected.
		if (index == 0)
		{
            if (!Lockk0)
            {
                SetSelected(index);
            }
			
		}
		else
		{
			if (!Lockk1)
			{
				SetSelected(index);
			}

		}

	}

	public void SetSelected(int index)
	{
		Pouse.Instance.PPouseLogic();
		IsSelected[index] = true;
		// (index + 1) % 2 picks the other option: 0 gives 1 and 1 gives 0, so selecting one always
		// clears the other.
		IsSelected[(index + 1) % 2] = false;
		Glow[index].SetActive(true);
		if (index == 0)
			CreateForTime();

		else
			CreateForAnbar();
	}

	public void SetDeSelected(int index)
	{
		Glow[index].SetActive(false);

		CancelInvoke("StartCou_ScalUP");
		IsSelected[index] = false;
	}


	/// <summary>
	/// Stops running coroutines and any pending invoke before starting a new scale-up, so only one
	/// scaling runs at a time.
	/// </summary>
	void SelectAnimation(int index)
	{
		StopAllCoroutines();
		StopCoroutine("ScaleUp");
		CancelInvoke("StartCou_ScalUP");
		StartCou_ScalUP(index);
	}

	void StartCou_ScalUP(int index)
	{
		// Scales from the current size to 1.1 times it, so repeated calls compound: 1 becomes 1.1,
		// then 1.21.
		StartCoroutine(ScaleUp(PowerUps[index], PowerUps[index].localScale, PowerUps[index].localScale * 1.1f, 0.15f));
	}
}
