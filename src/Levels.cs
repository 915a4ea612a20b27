using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level scene's start. The scene is always "1"; SceneName carries the level id (1-based).
/// Awake reads the save and the level, and picks the farmer, through inspector references only,
/// so it needs no other Awake to have run (the farms must have their farmer before their Start,
/// Weather_Manager reads the season in its Start). Start then joins the level's parts: it needs
/// every Awake done (Unity runs all Awakes before any Start) and no other Start, so the order of
/// the scene's objects does not matter.
/// </summary>
public class Levels : MonoBehaviour {
	public class LevelsInformation {
		public Season Season;
		public int DeafoultMoney;
		public int MoneyGoal;
		public int GoldenTime;
		public int SilverTime;
		public int BronzeTime;
		public int BuilderCount;
		public int[] ImportIds;
		public SortedList<int, int> IniProducts;
		public GameGoal.Producsts[] GameGoals;
		public int[] IniSeeds;
		public List<Planet_Manager.FactoryInfo> Factories;
		public GameGoal.Prize[] PrizeList;
		public int MinRepoLevel;
	}

	public enum Season { spring, summer, fall, winter }

	public static Levels Instance;
	public static string SceneName;
	/// <summary>
	/// The saved LevelsStatus, LevelTimeStatue and CurrentLevel; End_G_P_M changes and saves them.
	/// </summary>
	public static string[] LevelStauses;
	public static string[] DatabaseTotalSecArry;
	public static int currentlevelInDatabase;
	public static bool BackBattonEnabled = true;

	public ImplantManager Farm1;
	/// <summary>
	/// Plot areas 2 to 4 (ImplantManager2, 3 and 4).
	/// </summary>
	public ImplantManager2[] Farms;
	/// <summary>
	/// Repository and GameGoal set their Instance only when initialized, and End_G_P_M and
	/// FactoryInfo have none, so they are referenced here.
	/// </summary>
	public Repository Repository;
	public GameGoal Goal;
	public End_G_P_M EndPage;
	public FactoryInfo FactoryPopup;

	private LevelsInformation Info;

	void Awake () {
		Instance = this;
		BackBattonEnabled = true;
		LevelStauses = DataBase.GetSecureString(DataBase.Keys.LevelsStatus, MainMenu.FinalAppleId).Split(',');
		DatabaseTotalSecArry = DataBase.GetSecureString(DataBase.Keys.LevelTimeStatue, MainMenu.FinalAppleId).Split(',');
		currentlevelInDatabase = int.Parse(DataBase.GetSecureString(DataBase.Keys.CurrentLevel, MainMenu.FinalAppleId));
		Info = XMLParsing.ReadXml_Levels(int.Parse(SceneName));

		Farm1.SetCorrectFarmer(CharecterStore.SelectedCharecter);
		foreach (ImplantManager2 farm in Farms) {
			farm.SetCorrectFarmer(CharecterStore.SelectedCharecter);
		}
	}

	void Start () {
		// The camera pan's bounds (CameraMove on the main camera) come from the camera size.
		CameraMove.camHalfHeight = Camera.main.orthographicSize; CameraMove.camHalfWidth = CameraMove.camHalfHeight * Camera.main.aspect;
		// The catalogue comes first: everything below reads it. It holds every product the level
		// names, and InitializeArray adds their inputs.
		List<int> ids = new List<int>(Info.IniSeeds);
		foreach (Planet_Manager.FactoryInfo f in Info.Factories) {
			ids.AddRange(f.Products);
		}
		foreach (GameGoal.Producsts g in Info.GameGoals) {
			ids.Add(g.Id);
		}
		ids.AddRange(Info.IniProducts.Keys);
		ids.AddRange(Info.ImportIds);
		ProductManager.Instance.InitializeArray(ids.ToArray());

		// The goal and its panel before any money or stock is counted, and the results page
		// before any finish can fire.
		Goal.InitializeGoal(Info);
		Hud_Manager.Instance.GoalPreview.InitializePreviewPanel();
		Hud_Manager.Instance.ShowGoalTimes();
		EndPage.INI();
		MoneyManager.Instance.Increase(Info.DeafoultMoney);
		Repository.RepoIni(Info.IniProducts);
		FactoryPopup.Initialize();

		SeedManager.Instance.IniSeeds(Info.IniSeeds);
		PoolManager.Instance.FillPool_Planet(Info.IniSeeds);
		PoolManager.Instance.FillPool_OneProduct_ForRepository();
		Planet_Manager.Instance.IniFactories(Info.Factories);
		Builder_Manager.Instance.IniBuilders(Info.BuilderCount);

		Goal.StartTime();

		if (Tutorial.Instance) {
			if (SceneName == "1" && DataBase.GetInt(DataBase.Keys.LevelTutorial1) == 0)
				Tutorial.Instance.StartLevel_1_Tutorial();
			else if (SceneName == "2" && DataBase.GetInt(DataBase.Keys.LevelTutorial2) == 0)
				Tutorial.Instance.StartLevel2_30_Tutorial();
			else if (SceneName == "3" && DataBase.GetInt(DataBase.Keys.LevelTutorial3) == 0)
				Tutorial.Instance.StartLevelTutorial3_60();
			else
				// As the map does: a level with no tutorial to show drops it, so the hooks that check
				// Tutorial.Instance (the results' steps of level 1 among them) skip it.
				Destroy(Tutorial.Instance.gameObject);
		}
	}

	public string GetSceneName() {
		return SceneName;
	}

	public Season GetSeason() {
		return Info.Season;
	}
}
