/*
 * Holds the upgrade tables for vehicles and buildings as static state, and loads and saves the
 * player's current levels as DataBase secure strings keyed with MainMenu.FinalAppleId. Each
 * INITILIZE or INITIALIZE method fills its tables and reads the stored levels, so it must run
 * before the matching getters; the dictionaries stay null until then. Cars and helicopters are
 * CarDetail structs chosen by 1-based id, and their getters return copies, so level changes go
 * through the Set methods. The Save methods write only the static level fields, never the
 * per-vehicle structs.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeManager : MonoBehaviour
{
	/// <summary>
	/// One vehicle's data: a display name, an unlock price, four-entry arrays for the upgrade
	/// levels, and the levels in use. Because it is a struct, a returned CarDetail is a copy, but
	/// its arrays are the same instances as those in the static field.
	/// </summary>
	public struct CarDetail
	{
		public string Name;
		public int UnlockCost;
		//depend on levels
		public float[] Speeds;
		public int[] SpeedCosts;
		public int[] Capacity;
		public int[] CapacityCosts;
		public int[] SlotsNumber;
		// current level in use
		public int level;
		/// <summary>
		/// level is the capacity level, written by the SetLevelCapacity methods, and SpeedLevel is
		/// written by the SetLevelSpeed methods. The INITILIZE methods set both from the stored
		/// active levels.
		/// </summary>
		public int SpeedLevel;
		
	}
	
	
	/// <summary>
	/// Car ids 1 to 6 map in order to Foolex, Pride, Peykan, Neysan, Suzuki and Truck, as
	/// Car_GetCar shows.
	/// </summary>
	static CarDetail Foolex;
	
	static CarDetail Pride;
	
	static CarDetail Peykan;
	
	static CarDetail Neysan;
	
	static CarDetail Suzuki;
	
	static CarDetail Truck;
	
	/// <summary>
	/// Helicopter ids 1 to 4 map to Heli0 through Heli3, one below their id.
	/// </summary>
	static CarDetail Heli0;
	
	static CarDetail Heli1;
	
	static CarDetail Heli2;
	
	static CarDetail Heli3;

	//active car
	public static int activeCar;

	/// <summary>
	/// These hold the levels of the active car only. Car_Save persists them with activeCar.
	/// </summary>
	public static int Car_Level_Capacity;
	public static int Car_Level_Speed;
	//active Heli
	public static int ActiveHeli;
	/// <summary>
	/// Levels of the active helicopter, persisted by Heli_Save.
	/// </summary>
	public static int Heli_Level_Capacity;
	public static int Heli_Level_Speed;
	//Factory
	static Dictionary<int, int[]> Factory_Upgrade_Cost;
	/// <summary>
	/// Maps each factory id, 1 to 23, to the value GetFActorySortStart returns. Values can repeat:
	/// ids 3 and 6 both map to 7.
	/// </summary>
	static Dictionary<int, int> Factory_Sort;
	//Repository
	static Dictionary<int, int> Repository_Upgrade_Cost;
	/// <summary>
	/// Keyed by repository levels 1 to 11, one key more than Repository_Upgrade_Cost.
	/// </summary>
	static Dictionary<int, int> Repository_Capacity;
	public static int RepositoryCurrentLevel;
	//Builder
	static Dictionary<int, int> Builder_Upgrade_Cost;
	static Dictionary<int, float> Builder_Velocity;
	public static int BuilderCurrentLevel;
	//Plants
	static Dictionary<int, int> Plants_Upgrade_Cost;
	static Dictionary<int, float> Plants_Velocity;
	public static int PlantsCurrentLevel;
	//Production
	static Dictionary<int, int> Production_Upgrade_Cost;
	static Dictionary<int, int> Production_Time;
	public static int ProductionCurrentLevel;
	
	//Need to Upgrade if we Add New Car or Heli
	public static void Car_INITILIZE()
	{
		// int.Parse throws FormatException if a stored value is not an integer, so these keys must
		// already hold numbers.
		activeCar = int.Parse (DataBase.GetSecureString (DataBase.Keys.ActiveCar, MainMenu.FinalAppleId));

		Car_Level_Capacity = int.Parse (DataBase.GetSecureString (DataBase.Keys.Active_Car_Level_Capacity, MainMenu.FinalAppleId));
		Car_Level_Speed = int.Parse (DataBase.GetSecureString (DataBase.Keys.Active_CaR_Level_Speed, MainMenu.FinalAppleId));
		//Foolex
		Foolex.Name = "سه_چرخه";
		Foolex.UnlockCost = 0;
		// Speeds fall along the array while SpeedCosts rise. The first SpeedCosts and
		// CapacityCosts entries are 0.
		Foolex.Speeds = new float[] { 35,33,31,29 };
		Foolex.SpeedCosts = new int[] { 0,100,150,200 };
		Foolex.Capacity = new int[] { 2,3,4,5 };
		Foolex.SlotsNumber = new int[] { 2,2,2,2 };
		Foolex.CapacityCosts = new int[] { 0,150,200,250 };
		// Each car is placed by comparing its id with activeCar. The active car takes the stored
		// levels, lower ids get 4 for both levels, and higher ids get 0. With activeCar 3, Foolex
		// and Pride get 4, Peykan gets the stored levels, and Neysan through Truck get 0. An
		// activeCar of 0 or less leaves every car at 0.
		if (activeCar == 1) {
			Foolex.level = Car_Level_Capacity;
			Foolex.SpeedLevel = Car_Level_Speed;
		} else if (activeCar > 1) {
			Foolex.level = 4;
			Foolex.SpeedLevel = 4;
		} else {
			Foolex.level = 0;
			Foolex.SpeedLevel = 0;
		}
		//Pride
		Pride.Name = "پراید";
		Pride.UnlockCost = 500;
		Pride.Speeds = new float[] { 31,29,27,25 };
		Pride.SpeedCosts = new int[] { 0,200,300,400 };
		Pride.Capacity = new int[] { 5,6,7,8 };
		Pride.SlotsNumber = new int[] { 2,2,3,3 };
		Pride.CapacityCosts = new int[] { 0,300,400,500 };
		if (activeCar == 2) {
			Pride.level = Car_Level_Capacity;
			Pride.SpeedLevel = Car_Level_Speed;
		} else if (activeCar > 2) {
			Pride.level = 4;
			Pride.SpeedLevel = 4;
		} else {
			Pride.level = 0;
			Pride.SpeedLevel = 0;
		}
		//Peykan
		Peykan.Name = "پیکان";
		Peykan.UnlockCost = 1000;
		Peykan.Speeds = new float[] { 27,25,23,21 };
		Peykan.SpeedCosts = new int[] { 0,400,500,600 };
		Peykan.Capacity = new int[] { 8,9,10,11 };
		Peykan.SlotsNumber = new int[] { 4,4,4,4 };
		Peykan.CapacityCosts = new int[] { 0,450,600,750 };
		if (activeCar == 3) {
			Peykan.level = Car_Level_Capacity;
			Peykan.SpeedLevel = Car_Level_Speed;
		} else if (activeCar > 3) {
			Peykan.level = 4;
			Peykan.SpeedLevel = 4;
		} else {
			Peykan.level = 0;
			Peykan.SpeedLevel = 0;
		}
		//Neysan
		Neysan.Name = "نیسان";
		Neysan.UnlockCost = 2000;
		Neysan.Speeds = new float[] { 23,21,19,17 };
		Neysan.SpeedCosts = new int[] { 0,600,750,900 };
		Neysan.Capacity = new int[] { 11,12,14,15 };
		Neysan.SlotsNumber = new int[] { 4,4,4,4 };
		Neysan.CapacityCosts = new int[] { 0,700,850,1000 };
		if (activeCar == 4) {
			Neysan.level = Car_Level_Capacity;
			Neysan.SpeedLevel = Car_Level_Speed;
		} else if (activeCar > 4) {
			Neysan.level = 4;
			Neysan.SpeedLevel = 4;
		} else {
			Neysan.level = 0;
			Neysan.SpeedLevel = 0;
		}
		//Suzuki
		Suzuki.Name = "کامیون";
		Suzuki.UnlockCost = 4000;
		Suzuki.Speeds = new float[] { 19,17,15,13 };
		Suzuki.SpeedCosts = new int[] { 0,900,1100,1300 };
		Suzuki.Capacity = new int[] { 15,16,18,19 };
		Suzuki.SlotsNumber = new int[] { 5,5,5,5 };
		Suzuki.CapacityCosts = new int[] { 0,1100,1400,1600 };
		if (activeCar == 5) {
			Suzuki.level = Car_Level_Capacity;
			Suzuki.SpeedLevel = Car_Level_Speed;
		} else if (activeCar > 5) {
			Suzuki.level = 4;
			Suzuki.SpeedLevel = 4;
		} else {
			Suzuki.level = 0;
			Suzuki.SpeedLevel = 0;
		}
		//Truck
		Truck.Name = "تریلی";
		Truck.UnlockCost = 5000;
		Truck.Speeds = new float[] { 17,15,13,11 };
		Truck.SpeedCosts = new int[] { 0,1100,1350,1600 };
		Truck.Capacity = new int[] { 20,22,24,25 };
		Truck.SlotsNumber = new int[] { 6,6,6,6 };
		Truck.CapacityCosts = new int[] { 0,1250,1500,1750 };
		if (activeCar == 6) {
			Truck.level = Car_Level_Capacity;
			Truck.SpeedLevel = Car_Level_Speed;
		} else if (activeCar > 6) {
			Truck.level = 4;
			Truck.SpeedLevel = 4;
		} else {
			Truck.level = 0;
			Truck.SpeedLevel = 0;
		}
	}
	
	public static void Heli_INITILIZE()
	{
		// The same parse rule applies to the helicopter keys.
		ActiveHeli = int.Parse (DataBase.GetSecureString (DataBase.Keys.ActiveHeli, MainMenu.FinalAppleId));
		Heli_Level_Capacity = int.Parse (DataBase.GetSecureString (DataBase.Keys.Active_Heli_Level_Capacity, MainMenu.FinalAppleId));
		Heli_Level_Speed = int.Parse (DataBase.GetSecureString (DataBase.Keys.Active_Heli_Level_Speed, MainMenu.FinalAppleId));
		//Heli0
		Heli0.Name = "صبا";
		Heli0.UnlockCost = 0;
		Heli0.Speeds = new float[] { 40,38,36,34 };
		Heli0.SpeedCosts = new int[] { 0,150,250,350 };
		Heli0.Capacity = new int[] { 2,3,4,5 };
		Heli0.SlotsNumber = new int[] { 1,1,1,1 };
		Heli0.CapacityCosts = new int[] { 0,200,300,400 };
		// Same placement rule as the cars, comparing ActiveHeli with ids 1 to 4.
		if (ActiveHeli == 1) {
			Heli0.level = Heli_Level_Capacity;
			Heli0.SpeedLevel = Heli_Level_Speed;
		} else if (ActiveHeli > 1) {
			Heli0.level = 4;
			Heli0.SpeedLevel = 4;
		} else {
			Heli0.level = 0;
			Heli0.SpeedLevel = 0;
		}
		//Heli1
		Heli1.Name = "رعد";
		Heli1.UnlockCost = 1000;
		Heli1.Speeds = new float[] { 32,30,28,26 };
		Heli1.SpeedCosts = new int[] { 0,400,500,600 };
		Heli1.Capacity = new int[] { 2,4,6,8 };
		Heli1.SlotsNumber = new int[] { 2,2,2,2 };
		Heli1.CapacityCosts = new int[] { 0,500,700,900 };
		if (ActiveHeli == 2) {
			Heli1.level = Heli_Level_Capacity;
			Heli1.SpeedLevel = Heli_Level_Speed;
		} else if (ActiveHeli > 2) {
			Heli1.level = 4;
			Heli1.SpeedLevel = 4;
		} else {
			Heli1.level = 0;
			Heli1.SpeedLevel = 0;
		}
		//Heli2
		Heli2.Name = "طوفان";
		Heli2.UnlockCost = 2000;
		Heli2.Speeds = new float[] { 24,22,20,18 };
		Heli2.SpeedCosts = new int[] { 0,700,850,1000 };
		Heli2.Capacity = new int[] { 3,6,9,12 };
		Heli2.SlotsNumber = new int[] { 3,3,3,3 };
		Heli2.CapacityCosts = new int[] { 0,800,1000,1200 };
		if (ActiveHeli == 3) {
			Heli2.level = Heli_Level_Capacity;
			Heli2.SpeedLevel = Heli_Level_Speed;
		} else if (ActiveHeli > 3) {
			Heli2.level = 4;
			Heli2.SpeedLevel = 4;
		} else {
			Heli2.level = 0;
			Heli2.SpeedLevel = 0;
		}
		//Heli3
		Heli3.Name = "ققنوس";
		Heli3.UnlockCost = 3000;
		Heli3.Speeds = new float[] { 22,18,16,14 };
		Heli3.SpeedCosts = new int[] { 0,800,1100,1400 };
		Heli3.Capacity = new int[] { 4,8,12,16 };
		Heli3.SlotsNumber = new int[] { 4,4,4,4 };
		Heli3.CapacityCosts = new int[] { 0,1000,1400,1800 };
		if (ActiveHeli == 4) {
			Heli3.level = Heli_Level_Capacity;
			Heli3.SpeedLevel = Heli_Level_Speed;
		} else if (ActiveHeli > 4) {
			Heli3.level = 4;
			Heli3.SpeedLevel = 4;
		} else {
			Heli3.level = 0;
			Heli3.SpeedLevel = 0;
		}
	}
	
	public static CarDetail[] Car_GetCars()
	{
		// The array index is the id minus one, so details[0] is car id 1.
		CarDetail[] details = new CarDetail[6];
		details [0] = Foolex;
		details [1] = Pride;
		details [2] = Peykan;
		details [3] = Neysan;
		details [4] = Suzuki;
		details [5] = Truck;
		return details;
	}
	public static CarDetail Car_GetCar(int id)
	{
		switch (id) {
		case 1:
			return Foolex;        
		case 2:
			return Pride;
		case 3:
			return Peykan;
			
		case 4:
			return Neysan;
		case 5:
			return Suzuki;
			
		case 6:
			return Truck;
			
			
		default:
			// Unknown ids return a default CarDetail whose Name and arrays are null and whose
			// numbers are 0.
			return new CarDetail(); 
		}
	}
	
	public static CarDetail Heli_GetHeli(int id)
	{
		switch (id)
		{
			
		case 1:
			return Heli0;    
			
		case 2:
			return Heli1;
		case 3:
			return Heli2;
			
		case 4:
			return Heli3;
			
		default:
			return new CarDetail(); 
		}
	}
	
	public static void Car_SetLevelCapacity(int id,int level)
	{
		switch (id) {
			
		case 1:
			// Writes to the static field itself; ids outside 1 to 6 are ignored.
			// Car_Level_Capacity is not changed here, so Car_Save keeps the new level only if that
			// field is updated as well.
			Foolex.level = level;   break;   
			
		case 2:
			Pride.level = level;	break;
			
		case 3:
			Peykan.level = level;   break;
			
		case 4:
			Neysan.level = level;   break;
			
		case 5:
			Suzuki.level = level;   break;
			
		case 6:
			Truck.level = level;    break;
			
		}
	}
	
	public static void Heli_SetLevelCapacity(int id,int level)
	{
		switch (id) {
			
		case 1:
			// Ids outside 1 to 4 change nothing, and Heli_Level_Capacity is left as is.
			Heli0.level = level;   break;   
			
		case 2:
			Heli1.level = level;	break;
			
		case 3:
			Heli2.level = level;   break;
			
		case 4:
			Heli3.level = level;   break;
			
		}
	}
	
	public static void Car_SetLevelSpeed(int id,int level)
	{
		switch (id) {
			
		case 1:
			// Ids outside 1 to 6 are ignored, and Car_Level_Speed is not updated here.
			Foolex.SpeedLevel = level;   break;   
			
		case 2:
			Pride.SpeedLevel = level;	break;
			
		case 3:
			Peykan.SpeedLevel = level;   break;
			
		case 4:
			Neysan.SpeedLevel = level;   break;
			
		case 5:
			Suzuki.SpeedLevel = level;   break;
			
		case 6:
			Truck.SpeedLevel = level;    break;
			
		}
	}
	
	public static void Heli_SetLevelSpeed(int id,int level)
	{
		switch (id) {
			
		case 1:
			// Ids outside 1 to 4 change nothing, and Heli_Level_Speed is not updated.
			Heli0.SpeedLevel = level;   break;   
			
		case 2:
			Heli1.SpeedLevel = level;	break;
			
		case 3:
			Heli2.SpeedLevel = level;   break;
			
		case 4:
			Heli3.SpeedLevel = level;   break;
			
		}
	}
	
	public static void Car_Save()
	{
		// Writes the three active-car fields. Per-car levels set elsewhere are lost on reload
		// unless they are mirrored into these fields.
		DataBase.SetSecureString (DataBase.Keys.ActiveCar, activeCar.ToString(), MainMenu.FinalAppleId);
		DataBase.SetSecureString (DataBase.Keys.Active_Car_Level_Capacity, Car_Level_Capacity.ToString(), MainMenu.FinalAppleId);
		DataBase.SetSecureString (DataBase.Keys.Active_CaR_Level_Speed, Car_Level_Speed.ToString(), MainMenu.FinalAppleId);
	}
	public static void Heli_Save()
	{
		DataBase.SetSecureString (DataBase.Keys.ActiveHeli, ActiveHeli.ToString(), MainMenu.FinalAppleId);
		DataBase.SetSecureString (DataBase.Keys.Active_Heli_Level_Capacity, Heli_Level_Capacity.ToString(), MainMenu.FinalAppleId);
		DataBase.SetSecureString (DataBase.Keys.Active_Heli_Level_Speed, Heli_Level_Speed.ToString(), MainMenu.FinalAppleId);
	}
	public static void Factory_Save(string Value)
	{
		// Stores the caller's string as is, under the literal key "FactoryLevel". Nothing in this
		// class reads it back.
		DataBase.SetSecureString ("FactoryLevel", Value, MainMenu.FinalAppleId);
	}
	public static void RepositorySave()
	{
		DataBase.SetSecureString (DataBase.Keys.ActiveRepositoryLevel, RepositoryCurrentLevel.ToString(), MainMenu.FinalAppleId);
	}
	public static void BuilderSave()
	{
		DataBase.SetSecureString (DataBase.Keys.ActiveBuilderLevel, BuilderCurrentLevel.ToString(), MainMenu.FinalAppleId);
	}
	public static void PlantsSave()
	{
		DataBase.SetSecureString (DataBase.Keys.ActivePlantsLevel, PlantsCurrentLevel.ToString(), MainMenu.FinalAppleId);
	}
	public static void ProductionSave()
	{
		DataBase.SetSecureString (DataBase.Keys.ActiveProductionLevel, ProductionCurrentLevel.ToString(), MainMenu.FinalAppleId);
	}
	
	//Factory
	public static void Factory_INITILIZE()
	{
		// A new dictionary is created on each call, so running this again rebuilds the tables
		// instead of Add throwing on duplicate keys.
		Factory_Upgrade_Cost = new Dictionary<int, int[]>();
		
		// Each factory id has two costs, one for each 1-based level that GetUpgradeCost accepts.
		Factory_Upgrade_Cost.Add (1, new int[] { 200, 400 });
		Factory_Upgrade_Cost.Add (2, new int[] { 150, 300 });
		Factory_Upgrade_Cost.Add (3, new int[] { 300, 500 });
		Factory_Upgrade_Cost.Add (4, new int[] { 180, 300 });
		Factory_Upgrade_Cost.Add (5, new int[] { 180, 300 });
		Factory_Upgrade_Cost.Add (6, new int[] { 200, 400 });
		Factory_Upgrade_Cost.Add (7, new int[] { 250, 400 });
		Factory_Upgrade_Cost.Add (8, new int[] { 350, 600 });
		Factory_Upgrade_Cost.Add (9, new int[] { 200, 400 });
		Factory_Upgrade_Cost.Add (10, new int[] { 150, 300 });
		
		Factory_Upgrade_Cost.Add (11, new int[] { 150, 300 });
		Factory_Upgrade_Cost.Add (12, new int[] { 200, 400 });
		Factory_Upgrade_Cost.Add (13, new int[] { 300, 600 });
		Factory_Upgrade_Cost.Add (14, new int[] { 200, 400 });
		Factory_Upgrade_Cost.Add (15, new int[] { 300, 550 });
		Factory_Upgrade_Cost.Add (16, new int[] { 300, 600 });
		Factory_Upgrade_Cost.Add (17, new int[] { 200, 400 });
		Factory_Upgrade_Cost.Add (18, new int[] { 350, 600 });
		Factory_Upgrade_Cost.Add (19, new int[] { 200, 400 });
		Factory_Upgrade_Cost.Add (20, new int[] { 250, 450 });
		
		Factory_Upgrade_Cost.Add (21, new int[] { 200, 400 });
		Factory_Upgrade_Cost.Add (22, new int[] { 300, 500 });
		Factory_Upgrade_Cost.Add (23, new int[] { 250, 450 });
		//sort
		Factory_Sort = new Dictionary< int , int>();
		Factory_Sort.Add (2, 2);
		Factory_Sort.Add (1, 3);
		Factory_Sort.Add (17, 5);
		Factory_Sort.Add (3, 7);
		Factory_Sort.Add (6, 7);
		Factory_Sort.Add (4, 9);
		Factory_Sort.Add (7, 9);
		Factory_Sort.Add (10, 11);
		Factory_Sort.Add (8, 12);
		Factory_Sort.Add (11, 15);
		Factory_Sort.Add (18, 16);
		Factory_Sort.Add (5, 19);
		Factory_Sort.Add (21, 20);
		Factory_Sort.Add (13, 21);
		Factory_Sort.Add (14, 32);
		Factory_Sort.Add (12, 37);
		Factory_Sort.Add (20, 41);
		Factory_Sort.Add (23, 44);
		Factory_Sort.Add (19, 56);
		Factory_Sort.Add (9, 65);
		Factory_Sort.Add (15, 77);
		Factory_Sort.Add (16, 86);
		Factory_Sort.Add (22, 83);
	}
	
	public static int GetFActorySortStart(int id)
	{
		// Throws KeyNotFoundException for an id missing from Factory_Sort.
		return Factory_Sort[id];
	}


	//Repository
	public static void Repository_INITIALIZE()
	{
		Repository_Upgrade_Cost = new Dictionary<int, int>();
		Repository_Upgrade_Cost.Add (1, 100);
		Repository_Upgrade_Cost.Add (2, 150);
		Repository_Upgrade_Cost.Add (3, 220);
		Repository_Upgrade_Cost.Add (4, 300);
		Repository_Upgrade_Cost.Add (5, 400);
		Repository_Upgrade_Cost.Add (6, 550);
		Repository_Upgrade_Cost.Add (7, 800);
		Repository_Upgrade_Cost.Add (8, 1200);
		Repository_Upgrade_Cost.Add (9, 1800);
		Repository_Upgrade_Cost.Add (10, 2500);
		
		// The stored level is read between the two tables. A level outside 1 to 11 makes the
		// capacity lookups throw.
		RepositoryCurrentLevel = int.Parse (DataBase.GetSecureString (DataBase.Keys.ActiveRepositoryLevel, MainMenu.FinalAppleId));
		
		Repository_Capacity = new Dictionary<int, int>();
		Repository_Capacity.Add(1,8);
		Repository_Capacity.Add(2,9);
		Repository_Capacity.Add(3,10);
		Repository_Capacity.Add(4,11);
		Repository_Capacity.Add(5,12);
		Repository_Capacity.Add(6,14);
		Repository_Capacity.Add(7,16);
		Repository_Capacity.Add(8,18);
		Repository_Capacity.Add(9,20);
		Repository_Capacity.Add(10,22);
		Repository_Capacity.Add(11,25);
	}
	
	public static int GetUpgradeCost(int facid,int level)
	{
		// level is 1-based, and only 1 or 2 fit the two-entry arrays. GetUpgradeCost(3, 2) reads
		// index 1 and returns 500.
		return Factory_Upgrade_Cost[facid][level-1];
	}
	
	public static int RepositoryGetUpgrade(int currentlevel)
	{
		// The lookup uses the current level, so level 3 costs 220 while giving capacity 10. At
		// level 11 there is no key, and this throws KeyNotFoundException.
		return Repository_Upgrade_Cost[currentlevel];
	}
	public static int RepositoryGetCapacity(int currentlevel)
	{
		return Repository_Capacity[currentlevel];
	}
	public static int RepositoryGetCount()
	{
		// Returns 10, the number of upgrade steps, because the capacity table has one more level
		// than the cost table.
		return Repository_Capacity.Count - 1 ;
	}
	
	//Builder
	public static void Builder_INITIALIZE()
	{
		Builder_Upgrade_Cost = new Dictionary<int, int>();
		Builder_Upgrade_Cost.Add (1, 75);
		Builder_Upgrade_Cost.Add (2, 150);
		Builder_Upgrade_Cost.Add (3, 250);
		Builder_Upgrade_Cost.Add (4, 300);
		Builder_Upgrade_Cost.Add (5, 350);
		Builder_Upgrade_Cost.Add (6, 500);
		Builder_Upgrade_Cost.Add (7, 700);
		Builder_Upgrade_Cost.Add (8, 1000);
		Builder_Upgrade_Cost.Add (9, 1200);
		Builder_Upgrade_Cost.Add (10, 1500);
		
		// The same parse rule applies; a builder level outside 1 to 11 makes BuilderGetVelocity
		// throw.
		BuilderCurrentLevel = int.Parse (DataBase.GetSecureString (DataBase.Keys.ActiveBuilderLevel, MainMenu.FinalAppleId));
		
		Builder_Velocity = new Dictionary<int, float>();
		// Values rise with the level, from 0.9 at level 1 to 2.65 at level 11.
		Builder_Velocity.Add(1,0.9f);
		Builder_Velocity.Add(2,1.1f);
		Builder_Velocity.Add(3,1.25f);
		Builder_Velocity.Add(4,1.43f);
		Builder_Velocity.Add(5,1.6f);
		Builder_Velocity.Add(6,1.78f);
		Builder_Velocity.Add(7,1.95f);
		Builder_Velocity.Add(8,2.13f);
		Builder_Velocity.Add(9,2.3f);
		Builder_Velocity.Add(10,2.48f);
		Builder_Velocity.Add(11,2.65f);
	}
	
	public static int BuilderGetUpgrade(int currentlevel)
	{
		// The cost keys stop at 10, so a builder at level 11 has no upgrade and this throws
		// KeyNotFoundException.
		return Builder_Upgrade_Cost[currentlevel];
	}
	public static float BuilderGetVelocity(int currentlevel)
	{
		return Builder_Velocity[currentlevel];
	}
	public static int BuilderGetCount()
	{
		// Unlike RepositoryGetCount, this returns the full level count, 11, not the 10 upgrades.
		return Builder_Velocity.Count ;
	}
	
	//Plants
	public static void Plants_INITIALIZE()
	{
		Plants_Upgrade_Cost = new Dictionary<int, int>();
		Plants_Upgrade_Cost.Add (1, 120);
		Plants_Upgrade_Cost.Add (2, 175);
		Plants_Upgrade_Cost.Add (3, 250);
		Plants_Upgrade_Cost.Add (4, 360);
		Plants_Upgrade_Cost.Add (5, 530);
		Plants_Upgrade_Cost.Add (6, 770);
		Plants_Upgrade_Cost.Add (7, 1120);
		Plants_Upgrade_Cost.Add (8, 1620);
		Plants_Upgrade_Cost.Add (9, 2350);
		Plants_Upgrade_Cost.Add (10, 3400);
		
		PlantsCurrentLevel = int.Parse (DataBase.GetSecureString (DataBase.Keys.ActivePlantsLevel, MainMenu.FinalAppleId));
		
		Plants_Velocity = new Dictionary<int, float>();
		// Unlike the builder values, these fall as the level rises, from 16.25 to 5.09.
		Plants_Velocity.Add(1,16.25f);
		Plants_Velocity.Add(2,15.4f);
		Plants_Velocity.Add(3,14f);
		Plants_Velocity.Add(4,12.96f);
		Plants_Velocity.Add(5,11.84f);
		Plants_Velocity.Add(6,10.7f);
		Plants_Velocity.Add(7,9.59f);
		Plants_Velocity.Add(8,8.46f);
		Plants_Velocity.Add(9,7.34f);
		Plants_Velocity.Add(10,6.21f);
		Plants_Velocity.Add(11,5.09f);
	}
	
	public static int PlantsGetUpgrade(int currentlevel)
	{
		// The cost keys stop at 10, so level 11 throws KeyNotFoundException here.
		return Plants_Upgrade_Cost[currentlevel];
	}
	public static float PlantsGetVelocity(int currentlevel)
	{
		return Plants_Velocity[currentlevel];
	}
	public static int PlantsGetCount()
	{
		// Returns 11, counting all levels as BuilderGetCount does.
		return Plants_Velocity.Count ;
	}
	
	//Production
	public static void Production_INITIALIZE()
	{
		// Only levels 1 to 9 have a cost, while Production_Time runs to level 10.
		Production_Upgrade_Cost = new Dictionary<int, int>();
		Production_Upgrade_Cost.Add (1, 200);
		Production_Upgrade_Cost.Add (2, 350);
		Production_Upgrade_Cost.Add (3, 600);
		Production_Upgrade_Cost.Add (4, 1000);
		Production_Upgrade_Cost.Add (5, 1500);
		Production_Upgrade_Cost.Add (6, 2100);
		Production_Upgrade_Cost.Add (7, 3000);
		Production_Upgrade_Cost.Add (8, 4000);
		Production_Upgrade_Cost.Add (9, 5500);
		
		ProductionCurrentLevel = int.Parse (DataBase.GetSecureString (DataBase.Keys.ActiveProductionLevel, MainMenu.FinalAppleId));
		
		Production_Time = new Dictionary<int, int>();
		// The time drops by 2 per level, from 20 at level 1 to 2 at level 10.
		Production_Time.Add(1,20);
		Production_Time.Add(2,18);
		Production_Time.Add(3,16);
		Production_Time.Add(4,14);
		Production_Time.Add(5,12);
		Production_Time.Add(6,10);
		Production_Time.Add(7,8);
		Production_Time.Add(8,6);
		Production_Time.Add(9,4);
		Production_Time.Add(10,2);
	}
	
	public static int ProductionGetUpgrade(int currentlevel)
	{
		// At level 10 there is no cost key, so this throws KeyNotFoundException.
		return Production_Upgrade_Cost[currentlevel];
	}
	public static int ProductionGetTime(int currentlevel)
	{
		return Production_Time[currentlevel];
	}
	public static int ProductionGetCount()
	{
		// Returns 10, the number of levels, one more than the number of upgrade costs.
		return Production_Time.Count ;
	}
	

}
