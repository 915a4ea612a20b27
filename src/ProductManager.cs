/*
 * Holds the product catalogue as an array of Product structs read from XML, reached through the
 * static Instance that Awake sets. InitializeArray must run before any lookup, because products
 * stays null until then and every getter reads products.Length. Each getter scans the array
 * linearly and returns the first entry whose Id matches, or a default value when none does.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ProductManager : MonoBehaviour {

	/// <summary>
	/// Points at the most recently awakened ProductManager, so a second instance in the scene
	/// replaces the first.
	/// </summary>
	public static ProductManager Instance;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {	
	
	}

	[System.Serializable]
	public struct Product{
		public string Name;
		public int Id;
		public bool ISTree;
		public int SellValue;
		public int ImplantValue;
		public int BuyValue;
		public int[] Requirement;
		public Sprite image;
		public int ProductAnimationCode;

	}

	private ProductManager.Product[] products;

	/// <summary>
	/// Reads each requested id through XMLParsing, then builds a list with no duplicate Ids that
	/// holds every product and each of its direct requirements, in first-seen order. For input 3
	/// and 5, where 3 requires 5 and 7 and 5 requires nothing, the result is 3, 5, 7.
	/// </summary>
	public void InitializeArray(int[] PProduct){
		List<ProductManager.Product> obj = new List<ProductManager.Product>();
		int length = PProduct.Length;
		products = new ProductManager.Product[length];
		for (int i = 0; i < length; i++) {
			products[i] = XMLParsing.readXml_Products(PProduct[i]);
		}
		for (int i = 0; i < length; i++) {	
			bool isExist = false; 
			foreach (Product item in obj) {
				if(item.Id == products[i].Id)
				{
					isExist = true;break;
				}
			}
			if(!isExist)
			{
				obj.Add(products[i]);
			}
			// Each requirement is read again from XML rather than taken from the products array,
			// so it is added even when it was not requested. Requirements of requirements are
			// added only if they were requested themselves.
			for (int j = 0; j < products[i].Requirement.Length; j++) {
				ProductManager.Product product = XMLParsing.readXml_Products(products[i].Requirement[j]);
				bool isExist2 = false; 
				foreach (Product item in obj) {
					if(item.Id == product.Id)
					{
						isExist2 = true;break;
					}
				}
				if(!isExist2)
				{
					obj.Add(product);
				}
			}
		}
		products = obj.ToArray();
	}



	// Update is called once per frame
	void Update () {	
	
	}

	public ProductManager.Product[] GetProducts()
	{
		return products;
	}

	public Sprite GetProductImage(int productID)
	{
		for (int i = 0; i < products.Length; i++) {
			if(products[i].Id == productID)
			{
				return products[i].image;
			}
		}
		return null;
	}

	public int GetProductSellValue(int productID)
	{
		for (int i = 0; i < products.Length; i++) {
			if(products[i].Id == productID)
			{
				return products[i].SellValue;
			}
		}
		 return 0;
	}
	/// <summary>
	/// return the value of desint object to implant
	/// </summary>
	/// <param name="productID">Product ID.</param>
	public int GetProductImplantValue(int productID)
	{
		for (int i = 0; i < products.Length; i++) {
			if(products[i].Id == productID)
			{
				return products[i].ImplantValue;
			}
		}
		return 0;
	}
	public int[] GetProductRequirement(int productID)
	{
		for (int i = 0; i < products.Length; i++) {
			if(products[i].Id == productID)
			{
				return products[i].Requirement;
			}
		}
		return null;
	}
	/// <summary>
	/// Unlike most getters, an unknown id here also logs an error besides returning the default
	/// false.
	/// </summary>
	public bool ISTree(int id)
	{
		for (int i = 0; i < products.Length; i++) {
			if(products[i].Id == id)
			{
				return products[i].ISTree;
			}
		}
		Debug.LogError("Wrong here");
		return false;
	}
	public int GetProductAnimationCode(int productid)
	{
		for (int i = 0; i < products.Length; i++) {
			if(products[i].Id == productid)
			{
				 return products[i].ProductAnimationCode;
			}
		}
		Debug.LogError("Wrong here");
		return -1;
	}
}
