/*
 * Drives the factory information popup. Initialize finds every child widget by name and must run
 * before CreateInformation. CreateInformation pauses the game logic, scales the panel in and fills
 * it from Planet_Manager with the factory's level, name, next upgrade cost and recipe rows for its
 * products. The diamond, money and close buttons all resume the logic and scale the panel out over
 * 0.15 seconds. InfoClose then runs 0.2 seconds later, hiding the panel and deactivating the
 * pooled rows listed in InstantiatedObjects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FactoryInfo : MonoBehaviour
{
	//text refrances
	private Text Title;
	private Text Level;
	private Text UpgradeTtile;
	private Text DiamondCost;
	private Text MoneyCost;
	private Text Description;

	//button ref
	private Button MoneyButton;
	private Button DiamondButton;

	//root to instantiate on it
	private Transform ProductRoot;

	private int factoryLevel;
	private int _FactoryId;
	private int[] products;
	private int UpgradeCost;
	private int DiamondCostValue;
	private int MoneyCostValue;
	private string Name;

	private Transform BackUpPos;
	/// <summary>
	/// Pooled rows handed out by CreateInformation, which InfoClose deactivates and forgets. If the
	/// panel is filled again without InfoClose, the earlier rows stay shown beside the new ones.
	/// </summary>
	private List<GameObject> InstantiatedObjects;
	private RectTransform _rect;
	//offset pos
	public Transform Product_0;
	public Transform Product_1;
	public Transform Product_2;

	///canvasAlfa
	private CanvasGroup DiamondCanvas;
	private CanvasGroup MoneyCanvas;

	private GameObject FullyUpgraded;
	private GameObject HalfFullyUpgraded;
	public void Initialize (){
		HalfFullyUpgraded = transform.FindChild("half fully Upgraded").gameObject;
		_rect = GetComponent<RectTransform>();
		InstantiatedObjects = new List<GameObject>();
		Title = transform.FindChild("Frame").FindChild("Title").GetChild(0).GetComponent<Text>();
		Level = transform.FindChild("Sath").GetChild(0).GetChild(0).GetComponent<Text>();
		transform.FindChild("Sath").GetComponent<Text>().text = NBidi.NBidi.LogicalToVisual("سطح");
		Description = transform.FindChild("Description").GetComponent<Text>();
		UpgradeTtile = transform.FindChild("Description").GetChild(0).GetChild(0).GetComponent<Text>();
		DiamondCost = transform.FindChild("DiamondButtton").GetChild(0).GetComponent<Text>();
		MoneyCost = transform.FindChild("MoneyButtton").GetChild(0).GetComponent<Text>();
		
		ProductRoot = transform.FindChild("Products").GetComponent<Transform>();

		MoneyButton = transform.FindChild("MoneyButtton").GetComponent<Button>();
		DiamondButton = transform.FindChild("DiamondButtton").GetComponent<Button>();

		DiamondCanvas = DiamondButton.GetComponent<CanvasGroup>();
		MoneyCanvas = MoneyButton.GetComponent<CanvasGroup>();

		FullyUpgraded = transform.FindChild("Fully Upgraded").gameObject;
		Description.text = NBidi.NBidi.LogicalToVisual("ارتقا به سطح");
	}

	public void CreateInformation(int FactoryId){
		FullyUpgraded.SetActive(false);
		_rect.anchoredPosition = Vector3.zero;
		_FactoryId = FactoryId;
		Pouse.Instance.PPouseLogic();
		FullyUpgraded.SetActive(false);
		HalfFullyUpgraded.SetActive(false);
		gameObject.SetActive(true);
		StartCoroutine(ScaleUp(_rect,Vector3.zero,Vector3.one,0.15f));
		factoryLevel = Planet_Manager.Instance.GetFactoryLevel(FactoryId);
		products = Planet_Manager.Instance.GetFactoryProducts(FactoryId);
		// The cost asked for is that of the next level, factoryLevel plus one.
		UpgradeCost = Planet_Manager.Instance.GetFactoryUpgradeCost(FactoryId,factoryLevel+1);
		Name = Planet_Manager.Instance.GetFactoryName(FactoryId);
		Title.text=NBidi.NBidi.LogicalToVisual(Name.Replace('_','\u009D'))+NBidi.NBidi.LogicalToVisual("کارخانه ");
		Level.text = factoryLevel.ToString();

		// A busy factory cannot be upgraded: both buttons are disabled and dimmed to half alpha.
		if(Planet_Manager.Instance.isAFactoryBusy(FactoryId)){
			DiamondButton.interactable = false;
			MoneyButton.interactable = false;
			DiamondCanvas.alpha = 0.5f;
			MoneyCanvas.alpha = 0.5f;
		}
		else{
			DiamondButton.interactable = true;
			MoneyButton.interactable = true;
			DiamondCanvas.alpha = 1f;
			MoneyCanvas.alpha = 1f;
		}

		int maxLevel = Planet_Manager.Instance.GetMaxFactoryLevel(FactoryId);
		if(factoryLevel != maxLevel){
			UpgradeTtile.text = NBidi.NBidi.LogicalToVisual((factoryLevel+1).ToString());
			// The diamond price is fixed at 1; the label and DiamondCostValue must be changed
			// together.
			DiamondCost.text = "1";
			MoneyCost.text = UpgradeCost.ToString();
			DiamondCostValue = 1;
			MoneyCostValue = UpgradeCost;
			Description.transform.gameObject.SetActive(true);
		}
		else {
			// At the top level the buttons are disabled and fully hidden. The banner then depends
			// on the maximum: the full banner only when it is 3, otherwise the half banner.
			DiamondButton.interactable = false;
			MoneyButton.interactable = false;
			DiamondCanvas.alpha = 0;
			MoneyCanvas.alpha = 0;
			Description.transform.gameObject.SetActive(false);
			if(maxLevel == 3){
				FullyUpgraded.SetActive(true);
			}
			else{
				HalfFullyUpgraded.SetActive(true);
			}
		}

		for (int i = 0; i < products.Length; ++i) {
			int[] require = ProductManager.Instance.GetProductRequirement(products[i]);
			// The loop stops at the first product with no requirements, so any products listed
			// after it get no row.
			if(require.Length==0){
				break;
			}
			// The requirement count picks a pooled layout with that many inputs. Input icons go on
			// children 0, 2 and 4 in turn and the product on the next even child: a count of 2
			// fills 0 and 2 and puts the product on 4. Counts above 3 get no row.
			switch (require.Length) {
				case 1:{
						Transform temp = PoolManager.Instance.GetAProductForInformation(1);
						temp.parent = ProductRoot;
						Vector3 tempvec = temp.localPosition;
						temp.localPosition = new Vector3(tempvec.x,tempvec.y,0);
						temp.localScale = new Vector3(1.2f,1.2f,1.2f);
						temp.GetChild(0).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(require[0]);
						temp.GetChild(2).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(products[i]);
						InstantiatedObjects.Add(temp.gameObject);
				}
					break;

				case 2:{
						
						Transform temp = PoolManager.Instance.GetAProductForInformation(2);
						temp.parent = ProductRoot;
						temp.localScale = new Vector3(1.2f,1.2f,1.2f);
						Vector3 tempvec = temp.localPosition;
						temp.localPosition = new Vector3(tempvec.x,tempvec.y,0);
						temp.GetChild(0).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(require[0]);
						temp.GetChild(2).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(require[1]);
						temp.GetChild(4).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(products[i]);
						InstantiatedObjects.Add(temp.gameObject);
				}
					break;

				case 3: {
					
					Transform temp = PoolManager.Instance.GetAProductForInformation(3);
					temp.parent = ProductRoot;
					temp.localScale = new Vector3(1.2f,1.2f,1.2f);
					Vector3 tempvec = temp.localPosition;
					temp.localPosition = new Vector3(tempvec.x,tempvec.y,0);
					temp.GetChild(0).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(require[0]);
					temp.GetChild(2).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(require[1]);
					temp.GetChild(4).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(require[2]);
					temp.GetChild(6).GetComponent<Image>().sprite = ProductManager.Instance.GetProductImage(products[i]);
					InstantiatedObjects.Add(temp.gameObject);
				}
					break;
				}
		}
	}

	/// <summary>
	/// Moves the scale from one value to another over time seconds. With time 0.15 the rate is
	/// about 6.67, so if MyTime.DeltaTime is 1/60, i grows by about 0.11 a frame and the move takes
	/// about 9 frames. Vector3.Lerp clamps i above 1, so the last frame lands exactly on the
	/// target.
	/// </summary>
	private IEnumerator ScaleUp(Transform trans,Vector3 from,Vector3 to , float time){
		float i=0;
		float rate = 1/time;
		while(i<1){
			i += MyTime.DeltaTime * rate;
			Vector3 Delta = Vector3.Lerp(from,to,i);
			trans.localScale = new Vector3(Delta.x,Delta.y,Delta.z);
			yield return null;
		}
	}

	/// <summary>
	/// Logic is resumed and the huds re-enabled before any check, so they come back whether or not
	/// the upgrade happens. The upgrade runs only if a builder is free and the diamond is spent.
	/// Without a free builder, the builder alarm is shown and the panel closes anyway.
	/// </summary>
	public void On_DiamondClicked(){
		Hud_Manager.Instance.EnableUpAndDownHuds();
		Pouse.Instance.ResumeLogic();
		if(Builder_Manager.Instance.CheakBuilderCount()){
			if(MoneyManager.Instance.DecreaseDiamond(DiamondCostValue)){
				Planet_Manager.Instance.UpgradeAFactory(_FactoryId,true);
			}
			print("On_DiamondClicked");
			StartCoroutine(ScaleUp(_rect,Vector3.one,Vector3.zero,0.15f));
			MyTime.IInvoke_Not_Global(()=>{
				InfoClose();
			},0.2f);
		}
		else{
			Debug.LogWarning("not enough Builer");
			Builder_Manager.Instance.CreateAlarm();
			StartCoroutine(ScaleUp(_rect,Vector3.one,Vector3.zero,0.15f));
			MyTime.IInvoke_Not_Global(()=>{
				InfoClose();
			},0.2f);
		}

	}

	public void On_MoneyClicked(){
		Hud_Manager.Instance.EnableUpAndDownHuds();
		Pouse.Instance.ResumeLogic();
		if(Builder_Manager.Instance.CheakBuilderCount()){
			// As with diamonds, the upgrade runs only if the money decrease succeeds, and the
			// panel closes either way.
			if(MoneyManager.Instance.Decrease(MoneyCostValue)){
				Planet_Manager.Instance.UpgradeAFactory(_FactoryId,false);
				
			}
			print("On_MoneyClicked");
			StartCoroutine(ScaleUp(_rect,Vector3.one,Vector3.zero,0.15f));
			
			MyTime.IInvoke_Not_Global(()=>{
				InfoClose();
			},0.2f);
			// In scene "2", with a tutorial present, the free-builder and the no-builder branches
			// signal different tutorial steps.
			if(Levels.Instance.GetSceneName() == "2" && Tutorial.Instance){
				Tutorial.Instance.Level2_OnPart_34_BuyFactory_clicked();
			}
		}
		else{
			Debug.LogWarning("not enough Builer");
			Builder_Manager.Instance.CreateAlarm();
			StartCoroutine(ScaleUp(_rect,Vector3.one,Vector3.zero,0.15f));
			MyTime.IInvoke_Not_Global(()=>{
				InfoClose();
			},0.2f);
			if(Levels.Instance.GetSceneName() == "2" && Tutorial.Instance){
				Tutorial.Instance.Level2_OnPart_31_BuyFactory_clicked();
			}
		}
	}

	public void On_CloseButtonClicked(){
		Hud_Manager.Instance.EnableUpAndDownHuds();
		StartCoroutine(ScaleUp(_rect,Vector3.one,Vector3.zero,0.15f));
		// The 0.2 second delay lets the 0.15 second shrink finish before the panel is hidden.
		MyTime.IInvoke_Not_Global(()=>{
			InfoClose();
		},0.2f);
		Pouse.Instance.ResumeLogic();
	}
	
	public void InfoClose(){
		gameObject.SetActive(false);

		for (int i = 0; i < InstantiatedObjects.Count; ++i) {
			InstantiatedObjects[i].SetActive(false);
		}
		InstantiatedObjects.Clear();
	}

 }
