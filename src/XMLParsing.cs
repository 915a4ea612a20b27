/*
 * Reads game data from XML: level definitions, product definitions, factory definitions and a
 * version code, each returned as a structure defined in other game classes. Every public reader
 * calls loadXMLFromAssest, which parses a copy saved under the persistent data path if one exists
 * and the bundled Resources text asset otherwise. No parsed document is cached, so each call reads
 * and parses the file again. Values are read with int.Parse on element text or attributes, so a
 * missing node or non-numeric text stops the read with an exception rather than a default.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;


public class XMLParsing : MonoBehaviour {

	/// <summary>
	/// fileName has no extension and is used both as the file name under persistentDataPath and as
	/// the Resources path, so both copies must share that name.
	/// </summary>
	public static XmlDocument loadXMLFromAssest(string fileName) {
				XmlDocument root = new XmlDocument();
				// With no resolver, DTDs and external entities referenced by the XML are not
				// fetched while loading.
				root.XmlResolver = null;
				// A file under the persistent data path takes precedence over the bundled asset,
				// so a copy saved there overrides the shipped data.
				if (System.IO.File.Exists (getPath (fileName))) {
						root.LoadXml (System.IO.File.ReadAllText (getPath (fileName)));
				} else {
						// Resources.Load looks up the asset by path without extension, so
						// "LevelsXml" matches a text asset named LevelsXml in a Resources folder.
						TextAsset textRsource = (TextAsset)Resources.Load (fileName, typeof(TextAsset));
						root.LoadXml (textRsource.text);
				}
	
				return root;
	
		}
	
	void Update () {
	
	}
	 

	/// <summary>
	/// Scans every Levels/Level element and fills one LevelsInformation from the element whose id
	/// attribute equals levelid.
	/// </summary>
	public static Levels.LevelsInformation ReadXml_Levels(int levelid)
	{
			XmlDocument root = loadXMLFromAssest ("LevelsXml");
			// Created before the loop, so when no Level matches, the object comes back with its
			// fields unset.
			Levels.LevelsInformation Levelwithid = new Levels.LevelsInformation ();
			foreach (XmlElement xmlElement in root.SelectNodes("Levels/Level")) 
			{
				// A Level without a numeric id attribute makes int.Parse throw, even if it is not
				// the wanted level.
				int id = int.Parse( xmlElement.GetAttribute("id"));
				if(id != levelid)
						continue;
				// The Season text is an integer cast straight to the enum, so it must equal one of
				// the enum's underlying values.
				Levelwithid.Season =(Levels.Season) int.Parse(xmlElement.SelectSingleNode("Season").InnerText);
               
				Levelwithid.DeafoultMoney =  int.Parse(xmlElement.SelectSingleNode("Default_Money").InnerText);
				Levelwithid.MoneyGoal = int.Parse(xmlElement.SelectSingleNode("MoneyGoal").InnerText);
				Levelwithid.GoldenTime = int.Parse(xmlElement.SelectSingleNode("GoldenTime").InnerText);
				Levelwithid.SilverTime = int.Parse(xmlElement.SelectSingleNode("SilverTime").InnerText);
				Levelwithid.BronzeTime = int.Parse(xmlElement.SelectSingleNode("BronzeTime").InnerText);
				Levelwithid.BuilderCount = int.Parse(xmlElement.SelectSingleNode("IniBuilder").InnerText);
				

				/*imported Levels*/
				XmlNode ImportNode = xmlElement.SelectSingleNode("Import");
				XmlNodeList productsList = ImportNode.SelectNodes("ImportItem");
				int iniCount = productsList.Count;
				// An Import element with no ImportItem children gives an empty array rather than
				// null.
				if(iniCount != 0)
				{
					int[] importitems = new int[iniCount];
					int it = 0;
					foreach(XmlElement p in productsList)
					{
						importitems[it] = int.Parse(p.InnerText);
						it++;
					}
					
					Levelwithid.ImportIds = importitems;
				} else {
				    
					Levelwithid.ImportIds = new int[0];
				}
				
				XmlNode Iniitem = xmlElement.SelectSingleNode("Inis");
				XmlNodeList IniList = Iniitem.SelectNodes("IniItem");
				iniCount = IniList.Count;
				if(iniCount != 0)
				{
					// Keyed by the id child and holding the Count child, kept sorted by id; a
					// repeated id makes Add throw.
					SortedList<int, int> iniItems = new SortedList<int, int>();
					
					foreach(XmlElement t in IniList)
					{		
							
						iniItems.Add(int.Parse(t.SelectSingleNode("id").InnerText), int.Parse(t.SelectSingleNode("Count").InnerText));
					}
					

					Levelwithid.IniProducts = iniItems;
				} else {
					Levelwithid.IniProducts = new SortedList<int, int>();
				}

				XmlNode GameGoalitem = xmlElement.SelectSingleNode("GameGoal");
				XmlNodeList GGList = GameGoalitem.SelectNodes("GoalItem");
				iniCount = GGList.Count;
				if(iniCount != 0)
				{
					// Each GoalItem becomes one Producsts entry, in document order, with its id
					// and Count.
					GameGoal.Producsts[] Producst = new GameGoal.Producsts[iniCount];									
					int y = 0;
					foreach(XmlElement t in GGList)
					{						
						GameGoal.Producsts product = new GameGoal.Producsts();
						product.Id = int.Parse(t.SelectSingleNode("id").InnerText);
						product.Count = int.Parse(t.SelectSingleNode("Count").InnerText);
						
						Producst[y] = product;
						
						y++;
					}
					
					Levelwithid.GameGoals = Producst;					
				} else
				{
					Levelwithid.GameGoals = new GameGoal.Producsts[0];
				}

				XmlNode IniSeedNode = xmlElement.SelectSingleNode("IniSeeds");
				XmlNodeList SeedList = IniSeedNode.SelectNodes("seed");
				// Seeds are read in document order; an IniSeeds element with no seed children
				// yields an empty array.
				List<int> indexes = new List<int>();
				foreach(XmlElement t in SeedList)
				{
					indexes.Add(int.Parse(t.InnerText));
				}
				Levelwithid.IniSeeds = indexes.ToArray();

				// reading factories for each level who they are & with what product they must start
				XmlNode FactoryNode = xmlElement.SelectSingleNode("Factories");
				XmlNodeList FactoryList = FactoryNode.SelectNodes("Factory");
				List<Planet_Manager.FactoryInfo> factories = new List<Planet_Manager.FactoryInfo>();
				foreach (XmlElement t in FactoryList)
				{
					Planet_Manager.FactoryInfo info = new Planet_Manager.FactoryInfo();
					info.FactoryId = int.Parse(t.SelectSingleNode("Id").InnerText);
					info.IniLevel = int.Parse(t.SelectSingleNode("IniLevel").InnerText);
					// Exactly three upgrade costs, taken from Cost1, Cost2 and Cost3 in that
					// order.
					info.UpgradeCost = new int[3];
					info.UpgradeCost[0] = int.Parse(t.SelectSingleNode("Cost1").InnerText);						
					info.UpgradeCost[1] = int.Parse(t.SelectSingleNode("Cost2").InnerText);
					info.UpgradeCost[2] = int.Parse(t.SelectSingleNode("Cost3").InnerText);
					// The factory's position comes from the pos attribute, not from a child
					// element.
					info.Pos = int.Parse(t.GetAttribute("pos"));
					// products
					XmlNodeList productList = t.SelectNodes("product");
					List<int> products = new List<int>();
					foreach (XmlElement p in productList)
					{
						products.Add(int.Parse(p.InnerText));
					}
					info.Products = products.ToArray();
					factories.Add(info);
				}
				Levelwithid.Factories = factories;

				XmlNode PrizeList = xmlElement.SelectSingleNode("Prizes");
				// For example "10,1/20,2" splits into "10,1" and "20,2", giving prizes Coin 10
				// Diamond 1 and Coin 20 Diamond 2; text after a second comma in a group is
				// ignored.
				string[] strPrizes = PrizeList.InnerText.Split(new char[] { '/' }); // "Coin1,Diamond1/Coin2,Diamond2/Coin3,Diamond3"
				List<GameGoal.Prize> prizes = new List<GameGoal.Prize>();
				foreach(string strprz in strPrizes)
				{
					string[] prz = strprz.Split(new char[] { ',' });
					GameGoal.Prize prize = new GameGoal.Prize();
					prize.Coin = int.Parse(prz[0]);
					prize.Diamond =  int.Parse(prz[1]);
					prizes.Add(prize);
				}
				Levelwithid.PrizeList = prizes.ToArray();
				Levelwithid.MinRepoLevel =int.Parse( xmlElement.SelectSingleNode("RepLevel").InnerText);
				
				}
			// The loop does not stop at a match, so a later Level with the same id overwrites the
			// fields set by an earlier one.
			return Levelwithid;

	}


	/// <summary>
	/// Reads the level requirements for rep level.
	/// </summary>
	/// <returns>The xml level rep request.</returns>
	public static Dictionary<int, int> ReadXml_Level_JustRepoReq ()
	{
				// Maps each level id to its RepLevel value for all levels in one pass.
				XmlDocument root = loadXMLFromAssest ("LevelsXml");
				Dictionary<int, int> LevelsRepReq = new Dictionary<int, int> ();
				foreach (XmlElement xmlElement in root.SelectNodes("Levels/Level")) {
						int id = int.Parse (xmlElement.GetAttribute ("id"));
						int repoLevel =  int.Parse (xmlElement.SelectSingleNode ("RepLevel").InnerText);
						// Dictionary.Add throws if two Level elements share an id.
						LevelsRepReq.Add(id,repoLevel);
				}
				return LevelsRepReq;
		}

	public static string ReadVersionCode()
	{
			XmlDocument root = loadXMLFromAssest ("VersionXml");
			
			// The XPath is relative to the document, so the root element itself must be
			// VersionCode.
			XmlNode versionCode = root.SelectSingleNode("VersionCode");

			return versionCode.InnerText;  
	}
	
	public static ProductManager.Product readXml_Products(int productId)
	{
	
		      // Returns the first Products/Product whose id attribute equals productId, with all
		      // fields filled, including BuyValue, ISTree and ProductAnimationCode.
		      XmlDocument root = loadXMLFromAssest ("ProductsXml");
		  
			foreach (XmlElement xmlElement in root.SelectNodes("Products/Product")) 
			{
			//get products parameters					
			//Product.id
			int id = int.Parse( xmlElement.GetAttribute("id"));
			if(id != productId)
				continue;
			ProductManager.Product product = new ProductManager.Product();
			product.Id = id;
			//Product.name
			product.Name = xmlElement.SelectSingleNode("Name").InnerText; 
			//Product.BuyValue
			product.BuyValue =  int.Parse(xmlElement.SelectSingleNode("BuyValue").InnerText);
			// Product.SellValue
			product.SellValue =  int.Parse(xmlElement.SelectSingleNode("SellValue").InnerText);
			bool isTree = false;

			// Only the exact text "1" marks a tree; any other text, such as "true", gives false.
			if(xmlElement.SelectSingleNode("isTree").InnerText == "1")
			{
				isTree = true;
			}else{isTree = false;}

			product.ISTree =  isTree;

                        // Product.ImplantValue
                        product.ImplantValue = int.Parse(xmlElement.SelectSingleNode("ImplantValue").InnerText);

			// loading sprite for productID
			Sprite[] spriteArray = Resources.LoadAll<Sprite>("Products/Atlas_Mahsoolat");
			// Sprites in the atlas are indexed by product id minus one, so product 1 uses the
			// first sprite and product 5 uses index 4; ids must start at 1 and stay within the
			// atlas size.
			product.image = spriteArray[productId - 1];
			// loading requirements for productId
			XmlNode Requirement = xmlElement.SelectSingleNode("Requirements");
			// The array size comes from the first attribute of Requirements, not from the count of
			// its children, so that attribute must not be smaller than the number of Requirement
			// elements.
			int intCount = int.Parse( Requirement.Attributes[0].Value);
			if(intCount != 0)
				{
					int[] intArray = new int[intCount];
					XmlNodeList productList = Requirement.SelectNodes("Requirement");
					int it = 0;
					foreach(XmlElement p in productList)
						{
							intArray[it] = int.Parse(p.InnerText);
							it++;
                                        	}
					
					product.Requirement = intArray;
				} else
				{product.Requirement = new int[0];}


				product.ProductAnimationCode  = int.Parse(xmlElement.SelectSingleNode("AnimationCode").InnerText);
			return product;
	
			}
		
				
			// An id of -1 signals that no product matched.
			return new ProductManager.Product(){ Id = -1 };

		}

	/// <summary>
	/// Reading all products xml field and making product information 
	/// </summary>
	/// <returns>The xml_ products.</returns>
	public static ProductManager.Product[] readXml_Products()
	{
				
				// Builds every product in document order; unlike the single-product overload it
				// leaves BuyValue, ISTree and ProductAnimationCode unset.
				XmlDocument root = loadXMLFromAssest ("ProductsXml");
				List<ProductManager.Product> result = new List<ProductManager.Product>();
				foreach (XmlElement xmlElement in root.SelectNodes("Products/Product")) 
				{
					//get products parameters					
					//Product.id
					int id = int.Parse( xmlElement.GetAttribute("id"));  
					
					ProductManager.Product product = new ProductManager.Product();
					product.Id = id;
					//Product.name
					product.Name = xmlElement.SelectSingleNode("Name").InnerText; 
					// Product.SellValue
					product.SellValue =  int.Parse(xmlElement.SelectSingleNode("SellValue").InnerText);

					// Product.ImplantValue
					product.ImplantValue = int.Parse(xmlElement.SelectSingleNode("ImplantValue").InnerText);
					
					// image product
					Sprite[] spriteArray = Resources.LoadAll<Sprite>("Products/Atlas_Mahsoolat");
					// Same mapping as the single-product reader: product id 3 takes sprite index
					// 2.
					product.image = spriteArray[product.Id - 1];
					// load product requirments
					XmlNode Requirement = xmlElement.SelectSingleNode("Requirements");
					int intCount = int.Parse( Requirement.Attributes[0].Value);
					if(intCount != 0)
					{
						int[] intArray = new int[intCount];
						XmlNodeList productList = Requirement.SelectNodes("Requirement");
						int it = 0;
						foreach(XmlElement p in productList)
						{
							intArray[it] = int.Parse(p.InnerText);
							it++;
                                        	}
					
						product.Requirement = intArray;
					} else
						{product.Requirement = new int[0];}
					// Adding product to the return value
					result.Add(product);
				}
				return result.ToArray();
		}

	/// <summary>
	/// Reading the factory.xml ane return factory structures
	/// </summary>
	/// <returns>The xml_ factory.</returns>
	public static TechnologyManager .FactoryInfo[] ReadXml_Factory ()
	{
				// Reads every Factories/factory element into a FactoryInfo with its id, name and
				// product ids.
				XmlDocument root = loadXMLFromAssest ("FactoryXml");
				
				List<TechnologyManager .FactoryInfo > result = new List<TechnologyManager.FactoryInfo>();
				foreach (XmlElement xmlElement in root.SelectNodes("Factories/factory"))
				{
						//Factory.id
						int id = int.Parse (xmlElement.GetAttribute ("id"));
						
						TechnologyManager.FactoryInfo factory = new TechnologyManager.FactoryInfo();
				 
						factory.id = id;
						//Factory.name
						factory.Name = xmlElement.SelectSingleNode ("Name").InnerText; 
								
						XmlNodeList productList = xmlElement.SelectNodes("product");
						List<int> intar = new List<int>();
					
						foreach(XmlElement p in productList)
						{
							// Here product ids come from each product element's id attribute,
							// while level factories read them from element text.
							intar.Add(int.Parse(p.GetAttribute("id")));							
                                        	}
					
						factory.Products = intar.ToArray();
					
						// Adding factory to the return value
						result.Add(factory);
				}
				return result.ToArray();
		}

	/// <summary>
	/// Finds the name of the factory with its id.
	/// </summary>
	/// <returns>The factory name.</returns>
	/// <param name="FactoryId">Factory identifier.</param>
	public static string GetFactoryName (int FactoryId)
	{
			// Returns the Name of the first factory whose id matches.
			XmlDocument root = loadXMLFromAssest ("FactoryXml");
				
		
				foreach (XmlElement xmlElement in root.SelectNodes("Factories/factory"))
				{
						//Factory.id
						int id = int.Parse (xmlElement.GetAttribute ("id"));
						if(id == FactoryId)
						{
							return xmlElement.SelectSingleNode ("Name").InnerText;
						}
				}
				// An empty string means no factory has that id.
				return string.Empty;
	}
	/// <summary>
	/// Joins the persistent data path and the bare file name with "/"; loadXMLFromAssest checks
	/// this path before falling back to Resources.
	/// </summary>
	public static string getPath(string fileName)
	{
		// The file is inside the folder.
		return Application.persistentDataPath + "/" + fileName;
	}

	
	
	/**
	* 
	*	Get the documents path of a iPhone device 
	*	The string returned is like "/var/mobile/Applications/XXX/Documents"
	**/
	public static string GetiPhoneDocumentsPath() { 
			// Your game has read+write access to /var/mobile/Applications/XXX/Documents 	
			// Application.dataPath returns			
			// /var/mobile/Applications/XXX/myappname.app/Data		
			// Strip "/Data" from path	
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);		
			// Strip application name	
			 path = path.Substring(0, path.LastIndexOf('/'));		
			 return path + "/Documents"; 
		} 
	/// <summary>
	/// Gets the hash XM l_ products for
	/// checking the xml file validation 
	/// 
	/// </summary>
	/// <returns>The hash XM l_ products.</returns>
	public static byte[] GetHashXML_Products()
	{
						XmlDocument root = loadXMLFromAssest ("ProductsXml");

						// Hashes the serialized text of the loaded products document together with
						// MainMenu.FinalAppleId, so the result reflects whichever copy
						// loadXMLFromAssest picked.
						return AESEncription.GetHash(root.OuterXml, MainMenu.FinalAppleId);
	}
}
