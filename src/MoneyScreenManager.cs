/*
 * Builds and drives an in-game currency shop with up to three tabs: coins, money and diamonds. Ini
 * must run first: it finds the UI children, fills one shared container with product entries for
 * each enabled store and records which child indices belong to each tab. The section methods then
 * highlight one tab and show only its index range. MoneyScreen and MoneyScreenOkClecked open and
 * close the panel, guarded by ShopAlreadyClicked. The diamond tab first runs heavyDownload, which
 * posts a signed request and replaces the cached LastDownloadStatuse package text before the
 * diamond entries refresh from it.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = System.Collections.Hashtable;
using Debug = UnityEngine.Debug;
using Time = UnityEngine.Time;
#endregion

public class MoneyScreenManager : MonoBehaviour
{
	#region Variables

	#region Private
	private Text MoneyInScreen;
	private Text DiamondInScreen;
	private Text CoinInScreen;
	private GameObject MoneyInScreenRoot;
	private GameObject DiamonIndScreenRoot;
	private GameObject CoinInScreenRoot;
	/// <summary>
	/// Horizontal slots for the tab buttons, from left to right; Pos3 is never assigned, so it
	/// keeps its default of zero and is the middle slot.
	/// </summary>
	private int Pos1 = -293, Pos2 = -146, Pos4 = 146, Pos5 = 293;
	private bool Isopening;
	private Transform TopBorder, DiamondSectionButton, CoinSectionButton, MoneySectionButton;
	private Transform PAckageContainer;
	private float ButtonDefoultScale;
	private Scrollbar Scrol;
	/// <summary>
	/// Stays 0, so a single tab, or the middle of three, sits at x = 0.
	/// </summary>
	private int Pos3;
	/// <summary>
	/// Total product entries created under PAckageContainer; the section loops walk children
	/// 0..StoreCount-1.
	/// </summary>
	private int StoreCount;
	/// <summary>
	/// Inclusive child-index ranges (x = first, y = last) of each tab's entries inside
	/// PAckageContainer.
	/// </summary>
	private Vector2 CoineBoundery, DiamondBoundery, MoneyBoundry;
    private Stopwatch watch;
	/// <summary>
	/// Newline-separated package lines with colon-separated fields, split in
	/// OnDiamondSectionClicked and passed to Purchase.SetLastPAckageDate. Ini seeds it and each
	/// successful download replaces it.
	/// </summary>
	private string LastDownloadStatuse;
	private bool DownloadSucces = true;
	/// <summary>
	/// Sized to 7 in Ini to match the seven diamond entries; index i is the i-th diamond product.
	/// </summary>
	private Text[] DiamondsCostText, DiamondsValueText;
	private PurchaseProduct[] purchaseProductArry;
	/// <summary>
	/// True from the end of Ini until the first diamond load finishes; while set, network toasts
	/// are suppressed and the panel is hidden again after that load.
	/// </summary>
	private bool FirstTime = false;
	/// <summary>
	/// Blocks reopening the shop until the deferred hide in MoneyScreenOkClecked clears it.
	/// </summary>
	private bool ShopAlreadyClicked = false;
	#endregion

	#region Public
	public RectTransform MoneyScreenRoot;
	public RectTransform ProductForPurchase;
	public Color SelectionColor;
	public bool CoineStore, DiamondStore, MoneyStore;
	public PurchaseProduct.PurchaseType defoultActive;
	public GameObject InGameLoading;
	#endregion

	#endregion
	#region Methodes

	#region Custom

	#region Game Methode

	public void InGameLoadingToggle(bool Enbale){
		if (Enbale) {
			InGameLoading.SetActive (true);
		} else {
			InGameLoading.SetActive (false);
		}
	}
	/// <summary>
	/// Subscribes to the alert callback while enabled; OnDisable removes it, so repeated enable
	/// cycles do not stack handlers.
	/// </summary>
	void OnEnable()
	{
		UnityAndroidExtras.onAlertViewButtonClicked += onAlertButtonClicked;
	}

	void OnDisable()
	{
		UnityAndroidExtras.onAlertViewButtonClicked -= onAlertButtonClicked;
	}
    void Awake()
    {
        //initialize the plugin
        UnityAndroidExtras.instance.Init();
    }

    public void onAlertButtonClicked()
    {
        Debug.Log("clicked");
    }
	/// <summary>
	/// One-time setup that every other method depends on: it fills the child references, arrays and
	/// boundaries those methods read.
	/// </summary>
	public void Ini()
	{
		watch = new Stopwatch();
		DiamondsCostText 	 = new Text[7] {null, null, null, null, null, null, null};
		DiamondsValueText 	 = new Text[7] {null, null, null, null, null, null, null};
		purchaseProductArry  = new PurchaseProduct[7] { null, null, null, null, null, null, null};
		// Child lookups are by fixed names, so renaming these objects in the scene breaks setup
		// with a null reference.
		MoneyInScreenRoot 	= transform.FindChild ("MoneyCount").gameObject;
		CoinInScreenRoot 	= transform.FindChild ("CoinCount").gameObject;
		DiamonIndScreenRoot = transform.FindChild ("AlmasCount").gameObject;
		MoneyInScreen 		= MoneyInScreenRoot.transform.FindChild ("Image/Dis").GetComponent<Text> ();
		DiamondInScreen 	= DiamonIndScreenRoot.transform.FindChild ("Image/Dis").GetComponent<Text> ();
		CoinInScreen 		= CoinInScreenRoot.transform.FindChild ("Image/Dis").GetComponent<Text> ();
		Scrol 				= transform.FindChild ("Scrollbar").GetComponent<Scrollbar> ();
		TopBorder 			= transform.FindChild ("Top");
		DiamondSectionButton= transform.FindChild ("DiamondsS");
		CoinSectionButton 	= transform.FindChild ("CoinsS");
		MoneySectionButton 	= transform.FindChild ("MoneyS");
		// Records the selected-tab scale; the section methods compare against it to decide which
		// buttons still need shrinking.
		ButtonDefoultScale = DiamondSectionButton.localScale.x;
		PAckageContainer = MoneyScreenRoot.Find("FirstCulumnScrollVew").GetChild(0);

		// Stores are added in the fixed order coins, money, diamonds, so each tab's index range
		// depends on which earlier stores exist.
		if (CoineStore) {
			CoinInScreenRoot.SetActive (true);
			CoinSectionButton.gameObject.SetActive (true);
			for (int i = 0; i < 6; i++) {
				RectTransform PP_Instance = GameObject.Instantiate(ProductForPurchase,Vector3.zero,Quaternion.identity) 
					as RectTransform;
				PP_Instance.parent = PAckageContainer;
				PP_Instance.localScale = new Vector3 (1.25f, 1.25f, 1f);
				PurchaseProduct PP = PP_Instance.GetComponent<PurchaseProduct> ();
				PP.Type = PurchaseProduct.PurchaseType.Diamond_To_Coins;
				PP.ID = i + 1;
			}
			// Coins always come first, so their six entries are children 0..5.
			CoineBoundery = new Vector2 (0, 5);
			StoreCount += 6;
		} else {
			CoinSectionButton.gameObject.SetActive (false);
		}
		if (MoneyStore) {
			MoneySectionButton.gameObject.SetActive (true);
			MoneyInScreenRoot.SetActive (true);
			for (int i = 0; i < 6; i++) {
				RectTransform PP_Instance = GameObject.Instantiate(ProductForPurchase,Vector3.zero,Quaternion.identity) 
					as RectTransform;
				PP_Instance.parent = PAckageContainer;
				PP_Instance.localScale = new Vector3 (1.25f, 1.25f, 1f);
				PurchaseProduct PP = PP_Instance.GetComponent<PurchaseProduct> ();
				PP.Type = PurchaseProduct.PurchaseType.Diamond_To_Money;
				PP.ID = i + 1;
			}
			// Money follows coins when coins exist: 6..11. Otherwise money starts at 0..5.
			if (CoineStore) {
				MoneyBoundry = new Vector2 (6, 11);
			} else {
				MoneyBoundry = new Vector2 (0, 5);
			}
			StoreCount += 6;
		} else {
			MoneySectionButton.gameObject.SetActive (false);
		}
		if (DiamondStore) {
			DiamonIndScreenRoot.SetActive (true);
			DiamondSectionButton.gameObject.SetActive (true);
			// Diamonds get seven entries, and only these are kept in the arrays for later text
			// updates.
			for (int i = 0; i < 7; i++) {
				RectTransform PP_Instance = GameObject.Instantiate(ProductForPurchase,Vector3.zero,Quaternion.identity) 
					as RectTransform;
				PP_Instance.parent = PAckageContainer;
				PP_Instance.localScale = new Vector3 (1.25f, 1.25f, 1f);
				PurchaseProduct PP = PP_Instance.GetComponent<PurchaseProduct> ();
				PP.Type = PurchaseProduct.PurchaseType.Tooman_To_Diamond;
				PP.ID = i + 1;
				DiamondsCostText [i] = PP_Instance.FindChild ("DiamondButtton/Sorce").GetComponent<Text> ();
				DiamondsValueText [i] = PP_Instance.FindChild ("Image/Dis").GetComponent<Text> ();
				purchaseProductArry [i] = PP;
			}
			// Example: coins and money both on gives coins 0..5, money 6..11, diamonds 12..18 and
			// StoreCount 19. With one other store, diamonds are 6..12.
			if (CoineStore && MoneyStore) {
				DiamondBoundery = new Vector2 (12, 18);
			} else if (MoneyStore || CoineStore) {
				DiamondBoundery = new Vector2 (6, 12);
			} else {
				DiamondBoundery = new Vector2 (0, 6);
			}
			StoreCount += 7;
		} else {
			DiamondSectionButton.gameObject.SetActive (false);
		}
		// Repositions the visible tab buttons: one tab goes to the middle slot, two tabs to Pos2
		// and Pos4, and three tabs to Pos1, Pos3 and Pos5 (diamond, coin, money).
		if (DiamondStore & !CoineStore & !MoneyStore) {
			Vector3 v = DiamondSectionButton.GetComponent<RectTransform> ().anchoredPosition;
			DiamondSectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos3, v.y, v.z);
		} else if (!DiamondStore & CoineStore & !MoneyStore) {
			Vector3 v = CoinSectionButton.GetComponent<RectTransform> ().anchoredPosition;
			CoinSectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos3, v.y, v.z);
		} else if (!DiamondStore & !CoineStore & MoneyStore) {
			Vector3 v = MoneySectionButton.GetComponent<RectTransform> ().anchoredPosition;
			MoneySectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos3, v.y, v.z);
		} else if (DiamondStore & CoineStore & !MoneyStore) {
			Vector3 v1 = DiamondSectionButton.GetComponent<RectTransform> ().anchoredPosition;
			Vector3 v2 = CoinSectionButton.GetComponent<RectTransform> ().anchoredPosition;
			DiamondSectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos2, v1.y, v1.z);
			CoinSectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos4, v2.y, v2.z);
		} else if (DiamondStore & !CoineStore & MoneyStore) {
			Vector3 v2 = MoneySectionButton.GetComponent<RectTransform> ().anchoredPosition;
			Vector3 v1 = DiamondSectionButton.GetComponent<RectTransform> ().anchoredPosition;
			MoneySectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos4, v2.y, v2.z);
			DiamondSectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos2, v1.y, v1.z);
		} else if (!DiamondStore & CoineStore & MoneyStore) {
			Vector3 v1 = CoinSectionButton.GetComponent<RectTransform> ().anchoredPosition;
			Vector3 v2 = MoneySectionButton.GetComponent<RectTransform> ().anchoredPosition;
			CoinSectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos2, v1.y, v1.z);
			MoneySectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos4, v2.y, v2.z);
		} else if (DiamondStore & CoineStore & MoneyStore) {
			Vector3 v1 = CoinSectionButton.GetComponent<RectTransform> ().anchoredPosition;
			Vector3 v2 = MoneySectionButton.GetComponent<RectTransform> ().anchoredPosition;
			Vector3 v3 = DiamondSectionButton.GetComponent<RectTransform> ().anchoredPosition;
			CoinSectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos3, v1.y, v1.z);
			MoneySectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos5, v2.y, v2.z);
			DiamondSectionButton.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Pos1, v3.y, v3.z);
		}
		// Set before the default section is opened, so a diamond default loads quietly and then
		// hides the panel.
		FirstTime = true;
		Vector2 v00 = PAckageContainer.GetComponent<RectTransform>().anchoredPosition;
		// Resets the scroll content to its left edge.
		PAckageContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, v00.y);
		switch (defoultActive) {
		case PurchaseProduct.PurchaseType.Diamond_To_Coins:
			OnCoinsSectionClicked ();
			break;
		case PurchaseProduct.PurchaseType.Diamond_To_Money:
			OnMoneySectionClicked ();
			break;
		case PurchaseProduct.PurchaseType.Tooman_To_Diamond:
			StartCoroutine (OnDiamondSectionClicked ());
			break;
		default:
			break;
		}
		// Keeps the panel from catching input until MoneyScreenLoader enables raycasts.
		MoneyScreenRoot.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		// Default package data, used until heavyDownload succeeds. It holds seven lines, matching
		// the seven diamond entries.
		LastDownloadStatuse = "1:1000:5:0" +
							"\n2:2000:10:0" +
		                    "\n3:3500:20:0" +
		                    "\n4:8000:50:0" +
		                    "\n5:15000:100:0" +
		                    "\n6:28000:200:0" +
		                    "\n7:50000:400:0";
	}
	#endregion
	#region Currency Screen
	/// <summary>
	/// The int parameter hides the defoultActive field. 0, 1 and 2 select coins, money and
	/// diamonds, and any other value leaves the current tab.
	/// </summary>
	IEnumerator MoneyScreenLoader(int defoultActive){
		switch (defoultActive) {
		case 0:
			OnCoinsSectionClicked ();
			break;
		case 1:
			OnMoneySectionClicked ();
			break;
		case 2:
			StartCoroutine (OnDiamondSectionClicked ());
			break;
		default:
			break;
		}
		// If a previous open is still waiting for its delayed show, waits one frame first.
		if (Isopening) {
			yield return null;
		}

		if (Pouse.Instance) {
			Pouse.Instance.PPouseLogic ();
		}
		// Counters are filled from MoneyManager at open time, so they show the balances current at
		// that moment.
		DiamondInScreen.text = MoneyManager.Instance.GetCurrentDiamonds ().ToString ();
		MoneyInScreen.text = MoneyManager.Instance.GetCourrentMoney ().ToString ();
		CoinInScreen.text = MoneyManager.Instance.GetCurrentCoins ().ToString ();
		// The show runs 0.05 s later. It activates the root, plays the scale effect, clears
		// Isopening and notifies the HUD.
		MyTime.IInvoke_Not_Global (() => {
            MoneyScreenRoot.gameObject.SetActive(true);
            JuiceUp.Instance.Scale(MoneyScreenRoot, 2f, 0.25f, false);
            Isopening = false;
			if (Hud_Manager.Instance) {
				Hud_Manager.Instance.OpenMoneyScreen ();	
			}
		}, 0.05f);
		// Set after scheduling, so it stays true until the delayed callback above runs.
		Isopening = true;
		
		print ("money");
		MoneyScreenRoot.GetComponent<CanvasGroup> ().alpha = 1;
		MoneyScreenRoot.GetComponent<CanvasGroup> ().blocksRaycasts = true;
	
		yield return null;
	}
	/// <summary>
	/// Fetches the store package text. It finishes with DownloadSucces false on a stall, and
	/// otherwise with the text updated when there is no error; the caller reads DownloadSucces
	/// afterwards.
	/// </summary>
	IEnumerator heavyDownload() {
		watch.Reset();
		watch.Start();
		InGameLoading.SetActive (true);
		string url = Client.Ip + Client.Port + "getStore";
		var encoding = new System.Text.UTF8Encoding(); 
		Hashtable postHeader = new Hashtable();
		// The body is the JSON serialization of an empty string. Its length goes into
		// Content-Length, and its hash is keyed with Client.Instance.Pie.
		string js = OneSignalPush.MiniJSON.Json.Serialize (String.Empty);
		postHeader.Add("Content-Type", "application/json");
		postHeader.Add("Content-Length", js.Length);
		postHeader.Add("expiration", Client.Instance.GetTime());
		string Hash = AESEncription.GetHashString (js, Client.Instance.Pie);
		postHeader.Add("HMAC", Hash);
		WWW www =new WWW(url, encoding.GetBytes(js), postHeader);  
		while(!www.isDone){
			// Checks every 6 s. If progress is still under 0.3 the request is abandoned; otherwise
			// the timer restarts, so a slow transfer that is still advancing keeps running.
			if (watch.ElapsedMilliseconds > 6000) {
				if (www.progress < 0.3f) {
					Debug.Log("connection problem");
					// No toast during the first quiet load from Ini.
					if (!FirstTime) {
						UnityAndroidExtras.instance.makeToast("سرعت اینترنت را چک کنید",2);
					}
					InGameLoading.SetActive (false);
					DownloadSucces = false;
					watch.Stop ();
					yield break;
				} else {
					watch.Reset();
					watch.Start();
				}
			}
			yield return null;  
		} 
		if (www.error == null) {
			var N = OneSignalPush.MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			// The response must be a JSON object with a "store" key; its string becomes the new
			// package text.
			LastDownloadStatuse = N["store"].ToString ();
			DownloadSucces = true;
			print ("heavyDownload finished");
		} else {
			Debug.Log("connection is null");
			Debug.Log(www.text);
			DownloadSucces = true;
		}
		watch.Stop();
	}
	#endregion
	/// <summary>
	/// Entry point for the shop button. Repeated presses are ignored until the shop is closed.
	/// </summary>
	public void MoneyScreen(int defoultActive){
		if (ShopAlreadyClicked) {
			return;
		}
		ShopAlreadyClicked = true;
		MoneyScreenRoot.gameObject.SetActive (true);


		AudioManager.Instance.ButtonDown ();
		// On the main menu the button animation plays first, and the panel loads 0.5 s later.
		// Elsewhere it loads at once.
		GameObject g = GameObject.Find ("BackGround/main_menu_BTNs");
		if (g) {
			g.GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "btn_shop_click", false);
			g.GetComponent<SkeletonAnimation> ().state.AddAnimation (0, "btn_idle", false, 0);
			MyTime.IInvoke(() => {
				StartCoroutine(MoneyScreenLoader(defoultActive));	
			}, 0.5f);
		} else {
			StartCoroutine(MoneyScreenLoader(defoultActive));	
		}

		// Advances the tutorial when the shop is opened in scene "2".
		if (Levels.Instance && Levels.Instance.GetSceneName() == "2" && Tutorial.Instance) {
			Tutorial.Instance.Level2_OnPart_44_Bank_clicked ();
		}
	}
	/// <summary>
	/// Closes the shop: resumes from pause, fades the CanvasGroup from 1 to 0 over 0.25 s, and
	/// notifies the HUD.
	/// </summary>
	public void MoneyScreenOkClecked(){
		if(AudioManager.Instance)
			AudioManager.Instance.ButtonDown ();
		if (Pouse.Instance) {
			Pouse.Instance.ResumeLogic ();
		}
		// Runs after the fade ends. It disables input, leaves the root at half scale for the next
		// open's scale effect, deactivates it and allows reopening.
		MyTime.IInvoke(()=>{
			MoneyScreenRoot.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			MoneyScreenRoot.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			MoneyScreenRoot.gameObject.SetActive(false);
			ShopAlreadyClicked = false;
		}, 0.25f);

		Move.Instance.TweenfloatCAnvasGroupAlpha (MoneyScreenRoot.GetComponent<CanvasGroup>(),1,0,0.25f,true);

		if (Hud_Manager.Instance) {
			Hud_Manager.Instance.CloseMoneyScreen ();	
		}
		// ShopAlreadyClicked is cleared with the deferred hide, so the shop is not reopened under
		// the closing fade.
	}
	public void OnDiamondNormalClicked(){
		AudioManager.Instance.ButtonDown ();
		StartCoroutine (OnDiamondSectionClicked ());
	}
	/// <summary>
	/// Diamond tab: waits for heavyDownload, then either falls back to another tab or shows the
	/// diamond entries.
	/// </summary>
	IEnumerator OnDiamondSectionClicked(){
		yield return StartCoroutine (heavyDownload ());
		// On failure it opens the coin tab if coins exist, otherwise the money tab, so the panel
		// never stays on a diamond tab with stale data.
		if (!DownloadSucces) {
			InGameLoading.SetActive (false);
			if (!FirstTime) {
				UnityAndroidExtras.instance.makeToast("خطا در اتصال به شبکه",1);
			}
			if (CoineStore) {
				OnCoinsSectionClicked ();
			}
			else{
				OnMoneySectionClicked ();
			}
			if (FirstTime) {
				MoneyScreenRoot.gameObject.SetActive (false);
				FirstTime = false;
			}
			yield break;
		}
		// Later siblings draw on top. The selected button at 15 sits above TopBorder at 14, which
		// sits above the other two buttons.
		CoinSectionButton.SetSiblingIndex (12);
		MoneySectionButton.SetSiblingIndex (13);
		TopBorder.SetSiblingIndex (14);
		DiamondSectionButton.GetComponent<Image> ().color = SelectionColor;
		DiamondSectionButton.SetSiblingIndex (15);
		DiamondSectionButton.localScale = new Vector3 (ButtonDefoultScale,ButtonDefoultScale,ButtonDefoultScale);
		CoinSectionButton.GetComponent<Image> ().color = Color.white;
		MoneySectionButton.GetComponent<Image> ().color = Color.white;
		// Only buttons still at full scale are shrunk to 0.8, so a tab already shrunk is not
		// animated again.
		if (CoinSectionButton.localScale.x == ButtonDefoultScale) {
			JuiceUp.Instance.Scale (CoinSectionButton, 0.8f, 0.5f, false);
		}
		if (MoneySectionButton.localScale.x == ButtonDefoultScale) {
			JuiceUp.Instance.Scale (MoneySectionButton, 0.8f, 0.5f, false);
		}
		// Wider content for seven diamond entries; the other tabs use 2240 for six.
		PAckageContainer.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 2605);
		// Shows only children inside the inclusive diamond range, for example 12..18 when all
		// three stores exist.
		for (int i = 0; i < StoreCount; i++) {
			if (i >= DiamondBoundery.x && i <= DiamondBoundery.y) {
				PAckageContainer.GetChild(i).gameObject.SetActive(true);
			}
			else{
				PAckageContainer.GetChild(i).gameObject.SetActive(false);
			}
		}
		// Each line of the package text feeds Purchase, then each diamond entry reloads its
		// display. Line i pairs with entry i.
		string[] eachline = LastDownloadStatuse.Split ('\n');
		Purchase.SetLastPAckageDate (eachline);
		for (int i = 0; i < eachline.Length; i++) {
			purchaseProductArry [i].ReArrangedata ();
		}
		// After the first quiet load from Ini, the panel is hidden so it waits for MoneyScreen to
		// open it.
		if (FirstTime) {
			MoneyScreenRoot.gameObject.SetActive (false);
			FirstTime = false;
		}
		InGameLoading.SetActive (false);
	}
	/// <summary>
	/// Same highlight, shrink and filter steps as the diamond tab, using MoneyBoundry and no
	/// download.
	/// </summary>
	public void OnMoneySectionClicked(){
		AudioManager.Instance.ButtonDown ();
		CoinSectionButton.SetSiblingIndex (12);
		DiamondSectionButton.SetSiblingIndex (13);
		TopBorder.SetSiblingIndex (14);
		MoneySectionButton.GetComponent<Image> ().color = SelectionColor;
		MoneySectionButton.SetSiblingIndex (15);
		MoneySectionButton.localScale = new Vector3 (ButtonDefoultScale,ButtonDefoultScale,ButtonDefoultScale);
		CoinSectionButton.GetComponent<Image> ().color = Color.white;
		DiamondSectionButton.GetComponent<Image> ().color = Color.white;
		if (DiamondSectionButton.localScale.x == ButtonDefoultScale) {
			JuiceUp.Instance.Scale (DiamondSectionButton, 0.8f, 0.5f, false);
		}
		if (CoinSectionButton.localScale.x == ButtonDefoultScale) {
			JuiceUp.Instance.Scale (CoinSectionButton, 0.8f, 0.5f, false);
		}
		PAckageContainer.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal,2240);
		for (int i = 0; i < StoreCount; i++) {
			if (i >= MoneyBoundry.x && i <= MoneyBoundry.y) {
				PAckageContainer.GetChild(i).gameObject.SetActive(true);
			}
			else{
				PAckageContainer.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Same steps for coins, using CoineBoundery, which is always 0..5.
	/// </summary>
	public void OnCoinsSectionClicked(){
		AudioManager.Instance.ButtonDown ();
		DiamondSectionButton.SetSiblingIndex (12);
		MoneySectionButton.SetSiblingIndex (13);
		TopBorder.SetSiblingIndex (14);
		CoinSectionButton.GetComponent<Image> ().color = SelectionColor;
		CoinSectionButton.SetSiblingIndex (15);
		CoinSectionButton.localScale = new Vector3 (ButtonDefoultScale,ButtonDefoultScale,ButtonDefoultScale);
		DiamondSectionButton.GetComponent<Image> ().color = Color.white;
		MoneySectionButton.GetComponent<Image> ().color = Color.white;
		if (DiamondSectionButton.localScale.x == ButtonDefoultScale) {
			JuiceUp.Instance.Scale (DiamondSectionButton, 0.8f, 0.5f, false);
		}
		if (MoneySectionButton.localScale.x == ButtonDefoultScale) {
			JuiceUp.Instance.Scale (MoneySectionButton, 0.8f, 0.5f, false);
		}
		PAckageContainer.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal,2240);
		for (int i = 0; i < StoreCount; i++) {
			if (i >= CoineBoundery.x && i <= CoineBoundery.y) {
				PAckageContainer.GetChild(i).gameObject.SetActive(true);
			}
			else{
				PAckageContainer.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	#endregion
	#endregion
}
