/*
 * Builds a scrolling technology screen with one entry per factory, showing its name, its product
 * recipes and three level images that are greyed out according to saved progress. Start reads the
 * saved comma-separated factory state and the current level, finds the panel under
 * FactoryTech/FirstCulumnScrollVew/Panel, loads the factory atlas sprites, and then calls IniReq
 * before Create2. IniReq loads product and factory data through XMLParsing and builds FactorisDic,
 * which Create2 needs to turn each id in Factorysort into an index into Factoris. Escape or
 * OnBackClicked leaves the screen through the Loading scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NBidi;

public class TechnologyManager : MonoBehaviour
{
	/// <summary>
	/// Awake assigns this, so it holds the most recently awakened manager.
	/// </summary>
	public static TechnologyManager Instance ;
	public  Transform Product_0;
	public  Transform Product_1;
	public  Transform Product_2;
	public  Transform FactoryObjectPrefab;
	public  Transform FactoryObjectPrefab1;
	public  Transform FactoryObjectPrefab2;
	private Transform ScrollViewRoot;
	private Transform PanelRoot;
	public int ProductCount;
	/// <summary>
	/// Filled by IniReq; GetProductImage and GetProductRequirement search it by product Id.
	/// </summary>
	ProductManager.Product[] ProductsInfo ;
	/// <summary>
	/// Factory records in file order, filled by IniReq; Create walks this order, while Create2
	/// reaches entries through FactorisDic.
	/// </summary>
	FactoryInfo[] Factoris ;
	/// <summary>
	/// Display order of factory ids used by Create2, 23 entries. Every id listed must exist in
	/// Factoris, or the FactorisDic lookup in Create2 throws KeyNotFoundException.
	/// </summary>
	public static readonly int[] Factorysort = new [] {2,1,17,3,6,4,7,10,8,11,18,5,21,13,14,12,20,23,19,9,15,22,16};
	/// <summary>
	/// Maps factory id to its index in Factoris; built by SortFactory.
	/// </summary>
	Dictionary<int,int> FactorisDic ;
	
	Sprite[] sprites ;
	public Material GrayScaleFactoryMaterial ;
	/// <summary>
	/// Three entries per factory, one per level, where "F" means that level is shown grey. Create2
	/// indexes it by id, so factory id 5 uses entries 12, 13 and 14, and the string must hold at
	/// least 3 × the largest id entries.
	/// </summary>
	string[] DBFactoryState ;
	public AudioClip TehnologyClip ;
	/// <summary>
	/// Parsed with int.Parse, so a saved value that is not a number throws here and stops Start.
	/// </summary>
	int currentlevel ;
	
	void Awake () {
		Instance = this ;
	}
	
	void Start () 
	{
		// These saved values must be read before Create2 runs, because it reads both while
		// building the rows.
		DBFactoryState = DataBase.GetSecureString("FactoryLevel",MainMenu.FinalAppleId).Split(',');
		currentlevel = int.Parse(DataBase.GetSecureString(DataBase.Keys.CurrentLevel,MainMenu.FinalAppleId)) ;
		ScrollViewRoot = transform.FindChild("FactoryTech").FindChild("FirstCulumnScrollVew");
		PanelRoot = ScrollViewRoot.FindChild("Panel");
		sprites =  Resources.LoadAll<Sprite>("Atlas_Karkhooneha_1024") ;
		// IniReq must come first, since Create2 reads Factoris, ProductsInfo and FactorisDic.
		IniReq ();
		Create2 ();


	}
	
	void Update () {
		 if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBackClicked ();
		}
	}
	
	
	
	
	void IniReq () {
		
		ProductsInfo = XMLParsing.readXml_Products () ;
		Factoris = XMLParsing.ReadXml_Factory();
		SortFactory() ;	
	}
	
	/// <summary>
	/// Adds keys in Factorysort order. Factories whose id is not in Factorysort get no key. If an
	/// id matches more than one factory, Add throws ArgumentException.
	/// </summary>
	void SortFactory () {
		FactorisDic = new Dictionary<int, int>();
		for (int j = 0; j < Factorysort.Length; j++) {
			for (int i = 0; i < Factoris.Length; i++) {
				
				if (Factoris [i].id == Factorysort [j]) {
					FactorisDic.Add (Factoris[i].id,i);
				}
			}
		}
	}

	/// <summary>
	/// Linear search by Id. An unknown id logs an error and returns null, so the target Image is
	/// left without a sprite.
	/// </summary>
	Sprite GetProductImage (int id) {
		for (int i = 0; i < ProductsInfo.Length; i++) {
			if (ProductsInfo [i].Id == id) {
				return ProductsInfo[i].image ;
			} 
		}
		Debug.LogError ("there is no such a product");
		return null;
	}
	
	/// <summary>
	/// Returns null for an unknown product; both Create methods then skip that product.
	/// </summary>
	int[] GetProductRequirement (int id) {
		for (int i = 0; i < ProductsInfo.Length; i++) {
			if (ProductsInfo [i].Id == id) {
				return ProductsInfo[i].Requirement;
			} 
		}
		Debug.LogError ("there is no such a product");
		return null;
	}

	/// <summary>
	/// Looks for atlas sprites named "&lt;id&gt;_1", "&lt;id&gt;_2" and "&lt;id&gt;_3" for the
	/// three levels. If any of the three is missing, all three fall back to the first three atlas
	/// sprites. For example, factory 9 with only "9_1" and "9_2" gets sprites[0..2], so the atlas
	/// needs at least three sprites.
	/// </summary>
	Sprite [] GetFactoryImages (int factoryid) {
		
		Sprite[] sprs = new Sprite[3];
		for (int i = 0 ; i < sprites.Length ; i ++) {
			
			if (sprites[i].name == factoryid.ToString ()+"_1") {
				sprs[0] = sprites[i] ;
			} else if (sprites[i].name == factoryid.ToString ()+"_2") {
				sprs[1] = sprites[i] ;
			} else if (sprites[i].name == factoryid.ToString ()+"_3") {
				sprs[2] = sprites[i] ;
			}
		}
		
		if (sprs[0] == null || sprs[1] == null || sprs[2] == null) {
			
			sprs[0] = sprites[0] ;
			sprs[1] = sprites[1] ;
			sprs[2] = sprites[2] ;
		}
		
		return sprs ;
	}
	
	/// <summary>
	/// Builds the same entries as Create2, but in Factoris array order, and it reads DBFactoryState
	/// by array position j instead of by id. Start calls Create2, not this.
	/// </summary>
	void Create () {
		
		// The panel height is fixed and does not depend on how many entries are added.
		float height = 7542;
		RectTransform PRetc = PanelRoot.GetComponent <RectTransform>() ;
		PRetc.sizeDelta = new Vector2(PRetc.sizeDelta.x, height);
		
		for (int j = 0; j < Factoris.Length; j++) {
			int id = Factoris[j].id;
			Transform go = null;
			
			// The prefab is chosen by id: id 3 uses FactoryObjectPrefab2, ids 12, 17 and 20 use
			// FactoryObjectPrefab1, and all others use FactoryObjectPrefab.
			if (id == 3) {
				go = Instantiate(FactoryObjectPrefab2,Vector3.zero,Quaternion.identity) as Transform;
			} else if (id == 12 || id == 17 || id == 20) {
				go = Instantiate(FactoryObjectPrefab1,Vector3.zero,Quaternion.identity) as Transform;
			} else {
				go = Instantiate(FactoryObjectPrefab,Vector3.zero,Quaternion.identity) as Transform;
			}
			
			
			go.transform.parent = PanelRoot;
			go.transform.localScale = Vector3.one;
			
			
			Text T_Name = go.FindChild("Title").GetChild(0).GetComponent<Text>();
			// NBidi reorders the logical-order name into visual order for right-to-left display,
			// and then underscores are replaced with character code 157.
			T_Name.text = NBidi.NBidi.LogicalToVisual(Factoris[j].Name ).Replace('_',(char) 157) ;
			
			for (int i = 0; i < Factoris[j].Products.Length; i++) {
				int prid = Factoris[j].Products[i];
				int [] requires = GetProductRequirement(prid);
				
				if (requires == null) { continue ; }
				Transform productRoot = go.FindChild("Products") ;
				
				// The number of inputs picks the row prefab. Inputs go on children 0, 2 and 4 and
				// the product goes on the next even child. A recipe with 0 or more than 3 inputs
				// adds no row.
				if (requires.Length != 0) { switch (requires.Length) {
						
					case 1 : 
						
						Transform productRow = Instantiate(Product_0,Vector3.zero,Quaternion.identity) as Transform ;
						productRow.parent = productRoot;
						productRow.localScale = new Vector3 (1,1,1);
						productRow.GetChild(0).GetComponent<Image>().sprite = GetProductImage(requires[0]);
						productRow.GetChild(2).GetComponent<Image>().sprite = GetProductImage(prid);
						break;
						
					case 2 : 
						
						productRow = Instantiate(Product_1,Vector3.zero,Quaternion.identity) as Transform ;
						productRow.parent = productRoot;
						productRow.localScale = new Vector3 (1,1,1);
						productRow.GetChild(0).GetComponent<Image>().sprite = GetProductImage(requires[0]);
						productRow.GetChild(2).GetComponent<Image>().sprite = GetProductImage(requires[1]);
						productRow.GetChild(4).GetComponent<Image>().sprite = GetProductImage(prid);
						break ;
						
					case 3 : 
						
						productRow = Instantiate(Product_2,Vector3.zero,Quaternion.identity) as Transform ;
						productRow.parent = productRoot ;
						productRow.localScale = new Vector3 (1,1,1);
						productRow.GetChild(0).GetComponent<Image>().sprite = GetProductImage(requires[0]);
						productRow.GetChild(2).GetComponent<Image>().sprite = GetProductImage(requires[1]);
						productRow.GetChild(4).GetComponent<Image>().sprite = GetProductImage(requires[2]);
						productRow.GetChild(6).GetComponent<Image>().sprite = GetProductImage(prid);
						break ;
						
					}
				}
			}
			
			
			Transform factories_Root = go.FindChild("Levels");
			Image i_1 =  factories_Root.GetChild(0).GetComponent<Image>();
			Image i_2 =  factories_Root.GetChild(2).GetComponent<Image>();
			Image i_3 =  factories_Root.GetChild(4).GetComponent<Image>();
			Sprite[] sprt = GetFactoryImages(id);
			i_1.sprite = sprt[0];
			i_2.sprite = sprt[1];
			i_3.sprite = sprt[2];
			
			
			// Each level image turns grey and its first child Image is enabled when its saved flag
			// is "F". Otherwise the material is cleared.
			if (DBFactoryState[j*3] == "F") {
				i_1.material = GrayScaleFactoryMaterial ;
				i_1.transform.GetChild(0).GetComponent<Image>().enabled = true ;
			} else {
				i_1.material = null ;
			}
			
			if (DBFactoryState[j*3+1] == "F") {
				i_2.material = GrayScaleFactoryMaterial ;
				i_2.transform.GetChild(0).GetComponent<Image>().enabled = true ;
			} else {
				i_2.material = null ;
			}
			
			if (DBFactoryState[j*3+2] == "F") {
				i_3.material = GrayScaleFactoryMaterial ;
				i_3.transform.GetChild(0).GetComponent<Image>().enabled = true ;
			} else {
				i_3.material = null ;
			}
			
		}
		
		
	}

	/// <summary>
	/// Creates one entry per id in Factorysort and parents it under PanelRoot, so the child order
	/// follows Factorysort. Product rows and level sprites are filled the same way as in Create.
	/// Level 1 also checks the unlock level from UpgradeManager.
	/// </summary>
	void Create2 () {
		print ( DBFactoryState.Length);
		

		float height = 7542;
		RectTransform PRetc = PanelRoot.GetComponent <RectTransform>() ;
		PRetc.sizeDelta = new Vector2(PRetc.sizeDelta.x, height);
		
		for (int j = 0; j < Factorysort.Length; j++) {
			int id = Factorysort[j];
			// factoryIndex is the factory's index in the Factoris array, not its display position.
			int factoryIndex = FactorisDic[id];
			Transform go = null;
			
			if (id == 3) {
				go = Instantiate(FactoryObjectPrefab2,Vector3.zero,Quaternion.identity) as Transform;
			} else if (id == 12 || id == 17 || id == 20) {
				go = Instantiate(FactoryObjectPrefab1,Vector3.zero,Quaternion.identity) as Transform;
			} else {
				go = Instantiate(FactoryObjectPrefab,Vector3.zero,Quaternion.identity) as Transform;
			}
			
			
			go.transform.parent = PanelRoot;
			go.transform.localScale = Vector3.one;
			
			
			Text T_Name = go.FindChild("Title").GetChild(0).GetComponent<Text>();
			// The name comes from Factoris[factoryIndex], not from Factoris[j], because j is the
			// display position.
			T_Name.text = NBidi.NBidi.LogicalToVisual(Factoris[factoryIndex].Name ).Replace('_',(char) 157) ;
			
			for (int i = 0; i < Factoris[factoryIndex].Products.Length; i++) {
				int prid = Factoris[factoryIndex].Products[i];
				int [] requires = GetProductRequirement(prid);
				if (requires == null) { continue ; }
				Transform productRoot = go.FindChild("Products") ;

				
				if (requires.Length != 0) { switch (requires.Length) {
						
					case 1 : 
						
						Transform productRow = Instantiate(Product_0,Vector3.zero,Quaternion.identity) as Transform ;
						productRow.parent = productRoot;
						productRow.localScale = new Vector3 (1,1,1);
						productRow.GetChild(0).GetComponent<Image>().sprite = GetProductImage(requires[0]);
						productRow.GetChild(2).GetComponent<Image>().sprite = GetProductImage(prid);
						break;
						
					case 2 : 
						
						productRow = Instantiate(Product_1,Vector3.zero,Quaternion.identity) as Transform ;
						productRow.parent = productRoot;
						productRow.localScale = new Vector3 (1,1,1);
						productRow.GetChild(0).GetComponent<Image>().sprite = GetProductImage(requires[0]);
						productRow.GetChild(2).GetComponent<Image>().sprite = GetProductImage(requires[1]);
						productRow.GetChild(4).GetComponent<Image>().sprite = GetProductImage(prid);
						break ;
						
					case 3 : 
						
						productRow = Instantiate(Product_2,Vector3.zero,Quaternion.identity) as Transform ;
						productRow.parent = productRoot ;
						productRow.localScale = new Vector3 (1,1,1);
						productRow.GetChild(0).GetComponent<Image>().sprite = GetProductImage(requires[0]);
						productRow.GetChild(2).GetComponent<Image>().sprite = GetProductImage(requires[1]);
						productRow.GetChild(4).GetComponent<Image>().sprite = GetProductImage(requires[2]);
						productRow.GetChild(6).GetComponent<Image>().sprite = GetProductImage(prid);
						break ;
						
					}
				}
			}
			
			
			Transform factories_Root = go.FindChild("Levels");
			Image i_1 =  factories_Root.GetChild(0).GetComponent<Image>();
			Image i_2 =  factories_Root.GetChild(2).GetComponent<Image>();
			Image i_3 =  factories_Root.GetChild(4).GetComponent<Image>();
			// Sprites are looked up by factory id, so they do not depend on the order in the XML
			// file.
			Sprite[] sprt = GetFactoryImages(id);
			i_1.sprite = sprt[0];
			i_2.sprite = sprt[1];
			i_3.sprite = sprt[2];

			// Level 1 is shown normally when its flag is not "F" and fsortstart <= currentlevel +
			// 1. For example, with currentlevel 4, an fsortstart of 5 is lit and 6 is greyed with
			// its overlay child enabled. Id 2 is always lit in that last case.
			int fsortstart = UpgradeManager.GetFActorySortStart( id) ;
			// The offset (id-1)*3 assumes ids start at 1; id 1 uses entries 0 to 2.
			if (DBFactoryState[(id-1) *3] == "F") {
				i_1.material = GrayScaleFactoryMaterial ;
				i_1.transform.GetChild(0).GetComponent<Image>().enabled = true ;
			} else if (fsortstart <= (currentlevel + 1)) {
				print("MAMMMAN");
				i_1.material = null ;
			} else {
				i_1.material = GrayScaleFactoryMaterial ;
				i_1.transform.GetChild(0).GetComponent<Image>().enabled = true ;
				if (id == 2) {
					i_1.material = null ;
					i_1.transform.GetChild(0).GetComponent<Image>().enabled = false ;
				}
			}
			
			// Levels 2 and 3 depend only on the saved flag, not on currentlevel.
			if (DBFactoryState[(id-1)*3+1] == "F") {
				i_2.material = GrayScaleFactoryMaterial ;
				i_2.transform.GetChild(0).GetComponent<Image>().enabled = true ;
			} else {
				i_2.material = null ;
			}
			
			if (DBFactoryState[(id-1)*3+2] == "F") {
				i_3.material = GrayScaleFactoryMaterial ;
				i_3.transform.GetChild(0).GetComponent<Image>().enabled = true ;
			} else {
				i_3.material = null ;
			}
			
		}

		
	}
	
	/// <summary>
	/// Plays the button sound and saves the music playback position, then stores "Map" in
	/// LoadingLEvel.LevelName before it loads the "Loading" scene.
	/// </summary>
	public void OnBackClicked () {
		AudioManager.Instance.ButtonDown () ;
		AudioManager.Instance.SavePlaybackTime () ;
		LoadingLEvel.LevelName = "Map";
		Application.LoadLevel ("Loading");
	}
	
	/// <summary>
	/// One factory record from XMLParsing.ReadXml_Factory: id, a display Name in logical text
	/// order, and the product ids it makes.
	/// </summary>
	public struct FactoryInfo {
		
		public int id ;
		public string Name ;
		public int[] Products ;
	}
}
