/*
 * Keeps reusable pools of spawned objects so callers reuse disabled instances instead of creating
 * new ones. The pools hold planted seeds keyed by seed id, builders, pickup items with their
 * animation and click effects, money and diamond pop-ups, poof effects, repository items, three
 * kinds of information products and incoming products. Each Fill method builds a list of inactive
 * copies under ObjectsParent or a pop-up parent. Each Get method activates and returns the first
 * inactive entry, so an object counts as free whenever its GameObject is inactive, and releasing
 * one means deactivating it. When every entry is busy, Get instantiates another copy; some pools
 * add it to their list and others return it untracked. Start fills the pickup, information product
 * and incoming pools, while the rest wait for an outside call to their Fill method, and a Get
 * before its Fill fails on the missing list or key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
	#region Local types

	/// <summary>
	/// Pairs a pooled planet instance with the seed id it was made for. List reads return copies of
	/// this struct, but transfrom is a reference, so activating through a copy still changes the
	/// shared object.
	/// </summary>
	[System.Serializable]
	public struct PoolInfo
	{
		public int id;
		public Transform transfrom;

		public PoolInfo (int _id, Transform _transform)
		{
			id = _id;
			transfrom = _transform;

		}
	}

	#endregion

	#region public and private variableas


	/// <summary>
	/// Set in Awake, so the last PoolManager to wake is the one other scripts reach.
	/// </summary>
	public static PoolManager Instance;
	//id :seedId
	SortedList<int, List<PoolInfo>> Plant_Objects;
	List<Transform> Builder_Objects;
	List<Transform> PickUp_item_Objects;
	List<Transform> PickUp_anim_Objects;
	List<Transform> PickUp_clicked_Objects;
	List<Transform> MoneyUpping;
	List<Transform> DiamondUpping;
	List<Transform> PoolfEffect_Objects;
	List<Transform> PoolOneProductItem;
	List<Transform> Product_0List;
	List<Transform> Product_1List;
	List<Transform> Product_2List;
    List<Transform> IncommingProducts;
    /// <summary>
    /// Prefabs for each pool; the three pickup prefabs are passed into FillPool_PickUp rather than
    /// read inside it.
    /// </summary>
    public Transform PickedUpPrefab;
	public Transform PickedUpItemAnim;
	public Transform PickedUpClickedPrefab;
	public Transform MoneyUppingPrefab;
	public Transform DiamondUppingPrefab;
	public Transform PoolEffectPrefab;
	public Transform OneProductPrefab;
    public Transform IncommingPrefab;
	public Transform Product_0;
	public Transform Product_1;
	public Transform Product_2;
	/// <summary>
	/// Initial pool sizes. PickUpCount must be at least one, because the pickup Gets clone entry 0
	/// once their pool is full.
	/// </summary>
	public int SeedsPlanetCount;
	public int BuilderCount;
	public float BuilderSpeed;
	public int PickUpCount;
	public int MAndDUppingC;
	public int PoolEffectCount;
	public int OneProduct_Repo_count;
	public int ProductsCount;
	public int IncommingCOunt;
	public Transform ObjectsParent;
	public Transform MoneyUppingPArent;
	public Transform DiamondUppingPArent;
	/// <summary>
	/// Prefab remembered by FillPool_Builder; GetPool_Builder has nothing to clone until that
	/// method has run once.
	/// </summary>
	Transform Builder_Prefab_BackUp;

    #endregion

    /// <summary>
    /// Awake runs before any Start in the scene, so Instance and the planet table already exist
    /// when a Start method uses them.
    /// </summary>
    void Awake ()
	{
		Instance = this;
		Plant_Objects = new SortedList<int, List<PoolInfo>> ();
	}

	// Use this for initialization
	void Start ()
	{
		// Only these three pools are built here; the planet, builder, pop-up, poof and repository
		// pools need their Fill method called from outside first.
		FillPool_PickUp (PickedUpPrefab, PickedUpItemAnim, PickedUpClickedPrefab);

		FillPool_ProductsForInforamtionFAc ();
        Fill_Incomming();
        
	}

    /// <summary>
    /// Builds IncommingCOunt disabled copies under ObjectsParent. Running it again replaces the
    /// list, which leaves earlier copies outside the pool.
    /// </summary>
    void Fill_Incomming()
    {
        IncommingProducts = new List<Transform>();

        for (int i = 0; i < IncommingCOunt; i++)
        {
            Transform temp = Instantiate(IncommingPrefab, Vector3.zero, Quaternion.identity) as Transform;

            temp.parent = ObjectsParent;

            temp.gameObject.SetActive(false);

            IncommingProducts.Add(temp);
        }
    }

    /// <summary>
    /// Scans from the front, so lower indexes are reused first. With a full pool the new copy joins
    /// the list, and the pool stays larger from then on.
    /// </summary>
    public Transform Get_IncommmingProducts()
    {
        for (int i=0;i<IncommingProducts.Count;i++)
        {
            if(!IncommingProducts[i].gameObject.activeSelf)
            {
                IncommingProducts[i].gameObject.SetActive(true);

                return IncommingProducts[i];
            }
        }

        Transform temp = Instantiate(IncommingPrefab, Vector3.zero, Quaternion.identity) as Transform;

        temp.parent = ObjectsParent;

        temp.gameObject.SetActive(true);

        IncommingProducts.Add(temp);

        return temp;
    }


	/// <summary>
	/// Makes SeedsPlanetCount disabled copies of the planet prefab that SeedManager gives for this
	/// seed id and stores them under that id. SortedList.Add rejects an existing key, so filling
	/// the same id twice throws ArgumentException.
	/// </summary>
	public void FillPool_Planet (int id)
	{
		List<PoolInfo> temp = new List<PoolInfo> ();

		for (int i = 0; i < SeedsPlanetCount; i++) {
			Transform T = Instantiate (SeedManager.Instance.GetASeed (id).GetPlanetPrefab (), Vector3.zero, Quaternion.identity) as Transform;
			T.parent = ObjectsParent;
			T.gameObject.SetActive (false);
            temp.Add(new PoolInfo(id, T));
        }	
		
		Plant_Objects.Add (id, temp);
	}

	/// <summary>
	/// Does the same as the single-id overload for each id in order. A duplicate id, repeated in
	/// the array or already filled, throws after its copies were instantiated, and the ids before
	/// it stay filled.
	/// </summary>
	public void FillPool_Planet (int[] id)
	{

		for (int j = 0; j < id.Length; j++) {
			List<PoolInfo> temp = new List<PoolInfo> ();

			for (int i = 0; i < SeedsPlanetCount; i++) {
				Transform T = Instantiate (SeedManager.Instance.GetASeed (id[j]).GetPlanetPrefab (), Vector3.zero, Quaternion.identity) as Transform;
				T.parent = ObjectsParent;
				T.gameObject.SetActive (false);
				temp.Add (new PoolInfo (id[j], T));

			}
			
			Plant_Objects.Add (id[j], temp);
		}
	}

	/// <summary>
	/// The id must have been filled first, otherwise the indexer throws KeyNotFoundException.
	/// </summary>
	public Transform GetPool_Planet (int id)
	{
		List<PoolInfo> current = Plant_Objects [id];

		for (int i = 0; i < current.Count; i++) {
			if (!current [i].transfrom.gameObject.activeSelf) {

				current [i].transfrom.gameObject.SetActive (true);
				return current [i].transfrom;


			}
		}

		// When every planet for this id is active, a fresh copy is returned without being added to
		// the list or having its active state set, so this method never hands it out again.
		Transform T = Instantiate (SeedManager.Instance.GetASeed (id).GetPlanetPrefab (), Vector3.zero, Quaternion.identity) as Transform;
		T.parent = ObjectsParent;



		return T;
	}

	/// <summary>
	/// Rebuilds the builder pool from prefab. It reads the stored builder level, turns it into a
	/// travel speed, and gives each copy that speed.
	/// </summary>
	public void FillPool_Builder (Transform prefab)
	{
		Builder_Objects = new List<Transform> ();

		// The saved level is read as a string, and int.Parse throws FormatException if it is not a
		// whole number.
		BuilderSpeed = UpgradeManager.BuilderGetVelocity (int.Parse (DataBase.GetSecureString (DataBase.Keys.ActiveBuilderLevel, MainMenu.FinalAppleId)));

		for (int i = 0; i < BuilderCount; i++) {



			// Each builder sits slightly further back on z: i = 0 gives -4, and i = 3 gives -4.3.
			Transform t = Instantiate (prefab, new Vector3 (0, 0, -4 - (float)i / 10), Quaternion.identity) as Transform;
			t.parent = ObjectsParent;
			t.gameObject.SetActive (false);
			t.GetComponent<MoveToWaypoint> ().TravelSpeed = BuilderSpeed;
			Builder_Objects.Add (t);


		}
		Builder_Prefab_BackUp = prefab;



	}

	/// <summary>
	/// Builds ProductsCount disabled copies of each of the three product prefabs. The lists answer
	/// to types 1, 2 and 3 in GetAProductForInformation.
	/// </summary>
	public void FillPool_ProductsForInforamtionFAc ()
	{

		Product_0List = new List<Transform> ();
		Product_1List = new List<Transform> ();
		Product_2List = new List<Transform> ();

		for (int i = 0; i < ProductsCount; i++) {
			Transform t = Instantiate (Product_0, Vector3.zero, Quaternion.identity) as Transform;

			t.parent = ObjectsParent;

			// Assigning parent keeps the world position, so this moves the copy onto the parent's
			// origin.
			t.localPosition = Vector3.zero;

			t.gameObject.SetActive (false);


			Product_0List.Add (t);




		}

		for (int i = 0; i < ProductsCount; i++) {
			Transform t = Instantiate (Product_1, Vector3.zero, Quaternion.identity) as Transform;
			t.parent = ObjectsParent;
			t.localPosition = Vector3.zero;
			t.gameObject.SetActive (false);
			Product_1List.Add (t);
		}


		for (int i = 0; i < ProductsCount; i++) {
			Transform t = Instantiate (Product_2, Vector3.zero, Quaternion.identity) as Transform;
			t.parent = ObjectsParent;
			t.localPosition = Vector3.zero;
			t.gameObject.SetActive (false);
			Product_2List.Add (t);
		}

	}

	/// <summary>
	/// Types are one-based: 1 uses Product_0List, 2 uses Product_1List and 3 uses Product_2List.
	/// Overflow copies join their list but keep the prefab's own position instead of the parent's
	/// origin.
	/// </summary>
	public Transform GetAProductForInformation (int type)
	{

		switch (type) {
		case 1:
			{
				for (int i = 0; i < Product_0List.Count; i++) {
					if (!Product_0List [i].gameObject.activeSelf) {
						Product_0List [i].gameObject.SetActive (true);
						return Product_0List [i];
					}
				}

				Transform temp = Instantiate (Product_0) as Transform;
				temp.gameObject.SetActive (true);
				temp.parent = ObjectsParent;
				Product_0List.Add (temp);
				return temp;

			}
		case 2:
			{
				for (int i = 0; i < Product_1List.Count; i++) {
					if (!Product_1List [i].gameObject.activeSelf) {
						Product_1List [i].gameObject.SetActive (true);
						return Product_1List [i];
					}
				}

				Transform temp = Instantiate (Product_1) as Transform;
				temp.gameObject.SetActive (true);
				temp.parent = ObjectsParent;
				Product_1List.Add (temp);
				return temp;

			}
		case 3:
			{
				for (int i = 0; i < Product_2List.Count; i++) {
					if (!Product_2List [i].gameObject.activeSelf) {
						Product_2List [i].gameObject.SetActive (true);
						return Product_2List [i];
					}
				}

				Transform temp = Instantiate (Product_2) as Transform;
				temp.gameObject.SetActive (true);
				temp.parent = ObjectsParent;
				Product_2List.Add (temp);
				return temp;

			}
		// Any other type, including 0, logs an error and returns null, so callers must check the
		// result.
		default:
			{
				Debug.LogError ("Wrong type: please type 1-2-3");
				return null;
			}








		}

	}



	public Transform GetPool_Builder ()
	{
		for (int j = 0; j < Builder_Objects.Count; j++) {
			if (!Builder_Objects [j].gameObject.activeSelf) {
				print ("find");
				Builder_Objects [j].gameObject.SetActive (true);
				return Builder_Objects [j];
			}
		}
		// Extra builders are not added to the list; they get the upgraded speed as the pooled ones do.
		Transform T = Instantiate (Builder_Prefab_BackUp, Vector3.zero, Quaternion.identity) as Transform;
		T.parent = ObjectsParent;
		T.GetComponent<MoveToWaypoint> ().TravelSpeed = BuilderSpeed;


		return T;
	}



	/// <summary>
	/// Fills three parallel pools of PickUpCount copies each, all at z = -6 under ObjectsParent:
	/// the item, its animation and its click effect.
	/// </summary>
	public void FillPool_PickUp (Transform item, Transform anim, Transform click)
	{
		PickUp_item_Objects = new List<Transform> ();
		PickUp_clicked_Objects = new List<Transform> ();
		PickUp_anim_Objects = new List<Transform> ();
		for (int i = 0; i < PickUpCount; i++) {

			Transform T = Instantiate (item, new Vector3 (0, 0, -6), Quaternion.identity) as Transform;
			T.parent = ObjectsParent;
			// Only the item's first child is rescaled, so the item prefab needs at least one child
			// or GetChild throws.
			T.GetChild (0).localScale = Vector3.one;
			T.gameObject.SetActive (false);
			PickUp_item_Objects.Add (T);

		}

		for (int i = 0; i < PickUpCount; i++) {

			Transform T = Instantiate (anim, new Vector3 (0, 0, -6), Quaternion.identity) as Transform;
			T.parent = ObjectsParent;
			T.gameObject.SetActive (false);
			T.localScale = Vector3.one;
			PickUp_anim_Objects.Add (T);

		}


		for (int i = 0; i < PickUpCount; i++) {
			Transform T = Instantiate (click, new Vector3 (0, 0, -6), Quaternion.identity) as Transform;
			T.parent = ObjectsParent;
			T.gameObject.SetActive (false);
			PickUp_clicked_Objects.Add (T);
		}

	}

	public Transform GetPool_PickUP_Item ()
	{
		for (int j = 0; j < PickUp_item_Objects.Count; j++) {
			if (!PickUp_item_Objects [j].gameObject.activeSelf) {
				PickUp_item_Objects [j].gameObject.SetActive (true);
				return PickUp_item_Objects [j];
			}
		}
		// The overflow copy clones pool entry 0 in its current state, not the prefab, and is not
		// added to the list. An empty pool makes the index throw.
		Transform T = Instantiate (PickUp_item_Objects [0], Vector3.zero, Quaternion.identity) as Transform;
		T.gameObject.SetActive (true);
		T.parent = ObjectsParent;

		return T;
	}

	public Transform GetPool_PickUP_Anim ()
	{
		for (int j = 0; j < PickUp_anim_Objects.Count; j++) {
			if (!PickUp_anim_Objects [j].gameObject.activeSelf) {
				PickUp_anim_Objects [j].gameObject.SetActive (true);
				return PickUp_anim_Objects [j];
			}
		}
		// Clones entry 0 the same way as GetPool_PickUP_Item.
		Transform T = Instantiate (PickUp_anim_Objects [0], Vector3.zero, Quaternion.identity) as Transform;
		T.gameObject.SetActive (true);
		T.parent = ObjectsParent;

		return T;
	}

	public Transform GetPool_PickUP_click ()
	{
		for (int j = 0; j < PickUp_clicked_Objects.Count; j++) {
			if (!PickUp_clicked_Objects [j].gameObject.activeSelf) {
				print ("find");
				PickUp_clicked_Objects [j].gameObject.SetActive (true);
				return PickUp_clicked_Objects [j];
			}
		}
		Transform T = Instantiate (PickUp_clicked_Objects [0], Vector3.zero, Quaternion.identity) as Transform;
		T.gameObject.SetActive (true);
		T.parent = ObjectsParent;

		return T;
	}

	/// <summary>
	/// Fills money pop-ups under MoneyUppingPArent and half as many diamond pop-ups under
	/// DiamondUppingPArent, all at local zero and scale 1.1. SetParent with false keeps local
	/// values, which are then set explicitly.
	/// </summary>
	public void FillPool_MoneyAndDiamond_Upping ()
	{
		MoneyUpping = new List<Transform> ();
		DiamondUpping = new List<Transform> ();

		for (int i = 0; i < MAndDUppingC; i++) {
			Transform t = Instantiate (MoneyUppingPrefab, Vector3.zero, Quaternion.identity) as Transform;
			t.SetParent (MoneyUppingPArent, false);
			t.localPosition = Vector3.zero;
			t.localScale = new Vector3 (1.1f, 1.1f, 1.1f);

			t.gameObject.SetActive (false);

			MoneyUpping.Add (t);
			// Integer division rounds down: MAndDUppingC = 5 gives 5 money and 2 diamond pop-ups,
			// for i = 0 and 1.
			if (i < MAndDUppingC / 2) {
				Transform t2 = Instantiate (DiamondUppingPrefab, Vector3.zero, Quaternion.identity) as Transform;
				t2.SetParent (DiamondUppingPArent, false);
				t2.localPosition = Vector3.zero;
				t2.localScale = new Vector3 (1.1f, 1.1f, 1.1f);

				t2.gameObject.SetActive (false);

				DiamondUpping.Add (t2);
			}

		}


	}

	public Transform GetPool_MoneyUpping ()
	{
		for (int j = 0; j < MoneyUpping.Count; j++) {
			if (!MoneyUpping [j].gameObject.activeSelf) {
				MoneyUpping [j].gameObject.SetActive (true);
				return MoneyUpping [j];
			}
		}
		// Overflow pop-ups get the 1.1 scale used at fill time.
		Transform T = Instantiate (MoneyUppingPrefab, Vector3.zero, Quaternion.identity) as Transform;
		T.gameObject.SetActive (true);
		// Assigning parent keeps the world position, which is why the local position is reset to
		// zero afterwards to match the pooled copies.
		T.parent = MoneyUppingPArent;
		T.localPosition = Vector3.zero;
		T.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		MoneyUpping.Add (T);
		return T;
	}

	public Transform GetPool_DiamondUpping ()
	{
		for (int j = 0; j < DiamondUpping.Count; j++) {
			if (!DiamondUpping [j].gameObject.activeSelf) {
				print ("find");
				DiamondUpping [j].gameObject.SetActive (true);
				return DiamondUpping [j];
			}
		}
		Transform T = Instantiate (DiamondUppingPrefab, Vector3.zero, Quaternion.identity) as Transform;
		T.gameObject.SetActive (true);
		T.parent = DiamondUppingPArent;
		T.localPosition = Vector3.zero;
		T.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		DiamondUpping.Add (T);
		return T;
	}

	/// <summary>
	/// Fills the poof effect pool with PoolEffectCount disabled copies; GetPool_PoolEffect grows
	/// this list when every copy is busy.
	/// </summary>
	public void FillPool_PoofEffect ()
	{
		PoolfEffect_Objects = new List<Transform> ();

		for (int i = 0; i < PoolEffectCount; i++) {
			Transform t = Instantiate (PoolEffectPrefab, Vector3.zero, Quaternion.identity) as Transform;
			t.parent = ObjectsParent;

			t.gameObject.SetActive (false);

			PoolfEffect_Objects.Add (t);
		}
	}

	public Transform GetPool_PoolEffect ()
	{
		for (int j = 0; j < PoolfEffect_Objects.Count; j++) {
			if (!PoolfEffect_Objects [j].gameObject.activeSelf) {
				PoolfEffect_Objects [j].gameObject.SetActive (true);
				return PoolfEffect_Objects [j];
			}
		}
		Transform T = Instantiate (PoolEffectPrefab, Vector3.zero, Quaternion.identity) as Transform;
		T.gameObject.SetActive (true);
		T.parent = ObjectsParent;
		PoolfEffect_Objects.Add (T);
		return T;
	}

	/// <summary>
	/// Fills the repository item pool. SetParent with false keeps the prefab's local transform
	/// under ObjectsParent.
	/// </summary>
	public void FillPool_OneProduct_ForRepository ()
	{
		PoolOneProductItem = new List<Transform> ();

		for (int i = 0; i < OneProduct_Repo_count; i++) {
			Transform t = Instantiate (OneProductPrefab, Vector3.zero, Quaternion.identity) as Transform;
			t.SetParent (ObjectsParent, false);
			t.gameObject.SetActive (false);

			PoolOneProductItem.Add (t);
		}
	}

	public Transform GetPool_OneProduct_ForRepository ()
	{
		for (int j = 0; j < PoolOneProductItem.Count; j++) {
			if (!PoolOneProductItem [j].gameObject.activeSelf) {
				PoolOneProductItem [j].gameObject.SetActive (true);
				return PoolOneProductItem [j];
			}
		}
		Transform T = Instantiate (OneProductPrefab, Vector3.zero, Quaternion.identity) as Transform;
		T.gameObject.SetActive (true);
		T.parent = ObjectsParent;

		PoolOneProductItem.Add (T);

		return T;
	}

	/// <summary>
	/// Deactivates every repository item, including those currently handed out, so the whole pool
	/// is free again after one call.
	/// </summary>
	public void Pool_OneProduct_ForRepository_Deactivator ()
	{
		for (int j = 0; j < PoolOneProductItem.Count; j++) {
				PoolOneProductItem [j].gameObject.SetActive (false);

		}

	}







	// Update is called once per frame
	void Update ()
	{
		

	}
}
