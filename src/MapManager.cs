/*
 * Builds and drives the level map: a horizontal season scroller with four pages, each opening a
 * level scroller of 30 levels split into two panels of 15. Start reads saved progress, wires the
 * static ScrollRectSnap callbacks, creates the 120 level buttons and snaps to the season of the
 * last played level, then picks a tutorial or, sometimes, a random offer, rating or share prompt.
 * Drag, snap and click handlers share the InLevelMode, SnapInLevel and ActiveDepthLevel flags to
 * tell season view from level view. Back, buy confirmation and scene changes go through the same
 * shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;



public class MapManager : MonoBehaviour {



    //*********************************** Baste Holdes ****************************//
    #region Fields ------------->

    public static MapManager Instance = null;

    public MoneyScreenManager Moneyroot;

    public Transform[] Season_Root;

    Transform[] LevelS_Root;

    GameObject[] Season_Icone;

    public GameObject[] AnimatedTrucks;

    GameObject[] SeasonButton;

    /// <summary>
    /// Count of open level views: 0 is the season view, 1 is inside a season's levels.
    /// Activate_Level and DeActivate_Level change it, and OnBackClicked branches on it.
    /// </summary>
    int ActiveDepthLevel;

    public ScrollRect FirstScroll;

    public ScrollRectSnap snap;

    public ScrollRect[] ScrollsInLevel;

    ScrollRect ActiveSrolInLEvel;

    public ScrollRectSnap[] LevelSnap;

    ScrollRectSnap ActiveLevelSnap;

    /// <summary>
    /// Season index recorded at the last season snap or at start, so Back can show that season's
    /// truck again.
    /// </summary>
    int ActivaSeason = 0;

    public SpriteRenderer[] SeasonBack;

    /// <summary>
    /// True while a season's level scroller is open; set by Activate_Level and cleared by
    /// DeActivate_Level.
    /// </summary>
    bool InLevelMode;

    /// <summary>
    /// Season index remembered for OnBackClicked, which passes it to ActivateTruck when leaving
    /// level view.
    /// </summary>
    int ReservedLEvelId;

    /// <summary>
    /// Picks the branch of OnSnapComplete: false means the season scroller snapped, true means a
    /// level scroller snapped.
    /// </summary>
    bool SnapInLevel;

    public Transform LevelPrefab;

    public Sprite[] Medals;

    /// <summary>
    /// Previous horizontal position of the season scroller; OnValuChange compares against it to
    /// tell the scroll direction.
    /// </summary>
    float LastScrollPos;

    /// <summary>
    /// Previous horizontal position of the open level scroller, used the same way by
    /// OnValuChange_2.
    /// </summary>
    float LastScrollPos_2;

    public Image[] S_S_I_O;

    public Image[] S_S_I_O_2;

    GameObject S_S_I_ORoot;

    GameObject S_S_I_2ORoot;

    public Sprite[] Season_4_Icon;

    public GameObject CharceterRoot;

    /// <summary>
    /// Best time in seconds for each level, one entry per level index, parsed from a
    /// comma-separated saved string.
    /// </summary>
    string[] LevelTimes;

    int ActiveLevel;

    public Transform ItemPrefab;

    /// <summary>
    /// Highest level the player has completed; level MaxLevel + 1 is the next playable one and
    /// every later level is locked.
    /// </summary>
    int MaxLevel;

    /// <summary>
    /// While true, OnBackClicked does nothing, so Back cannot leave the map while a level's info
    /// panel is open.
    /// </summary>
    bool InLevelInformationActive;

    public RectTransform BuyConfirmation;

    Image BuyConf_Image;

    Image BuyConf_But_Icon;

    Text BuyConf_Descrip;

    Text BuyConf_Value;

    Text BuyConf_Title;

    PurchaseProduct BuyConf_SelectedProduct; 

    public Transform MoneyScreenRoot;

    public AudioClip mapClip;

    /// <summary>
    /// Filled from XML in Start. It is static, so it keeps its contents after this scene is
    /// unloaded.
    /// </summary>
    static public Dictionary<int, int> LevelReqRep = new Dictionary<int, int>();

    public SpecialOffer SpecialOfferRef;

    public RateUseManager RateUS;

    public ShareManager Share;

    /// <summary>
    /// Per-level medal status strings; "0" marks a level with no result to upload.
    /// </summary>
    string[] LevelStauses;

    /// <summary>
    /// When true, the automatic season opening scheduled in InitilizeLevels is skipped once, and
    /// the flag is then reset.
    /// </summary>
    public static bool ISFROMMENU=false;

    public Button[] TraktorButton;

    /// <summary>
    /// Set by DisableScroll; while true OnDragStart returns at once, so dragging hides no icons or
    /// trucks.
    /// </summary>
    bool TutorialMode = false;

    public GameObject InGameLoading;

    /// <summary>
    /// Level number of the last OnLevelClicked call, read again by UpdateLevels when it refreshes
    /// the rank panel.
    /// </summary>
    int LastLevelClicked;
    #endregion

    //*********************************** Utility Functions ****************************//
    #region Functions ------------->

    private void Awake()
    {
        Instance = this;
        // Time.timeScale carries over between scene loads, so this sets normal speed in case an
        // earlier scene paused the game.
        Time.timeScale = 1;
    }
    // Use this for initialization
	void Start () {
        // Stored comma-separated; CallBack_GetLevelStatuse reads this array when the server reply
        // arrives.
        LevelStauses = DataBase.GetSecureString(DataBase.Keys.LevelsStatus, MainMenu.FinalAppleId).Split(',');
       
        Moneyroot.Ini();
	    S_S_I_ORoot = S_S_I_O[0].transform.parent.parent.gameObject;
		S_S_I_2ORoot = S_S_I_O_2[0].transform.parent.parent.gameObject;
        // Each array has one slot per season, four in all, matching the four entries Season_Root
        // must have.
        LevelS_Root = new Transform[4];
        Season_Icone = new GameObject[4];
        SeasonButton = new GameObject[4];
        LevelS_Root[0] = Season_Root[0].FindChild("LevelScroll");
        LevelS_Root[1] = Season_Root[1].FindChild("LevelScroll");
        LevelS_Root[2] = Season_Root[2].FindChild("LevelScroll");
        LevelS_Root[3] = Season_Root[3].FindChild("LevelScroll");
        SeasonButton[0] = Season_Root[0].FindChild("Button").gameObject; 
        SeasonButton[1] = Season_Root[1].FindChild("Button").gameObject;
        SeasonButton[2] = Season_Root[2].FindChild("Button").gameObject;
        SeasonButton[3] = Season_Root[3].FindChild("Button").gameObject;
        for (int i = 0; i < 4; ++i)
        {
            // The first child of each season root is taken as that season's icon.
            Season_Icone[i] = Season_Root[i].GetChild(0).gameObject;
        }
        // Needs SeasonButton and Season_Icone filled first, because ActivateTruck writes to both.
        ActivateTruck(0);
        // The snap callbacks are static, so every ScrollRectSnap reports to this instance. They
        // are set before InitilizeLevels, which calls GoToPoint on the snaps.
        ScrollRectSnap.dragStart = OnDragStart;
        ScrollRectSnap.SnapComplete = OnSnapComplete;
        // Also sets MaxLevel, which the rating offer check further down reads.
        InitilizeLevels();

        BuyConf_But_Icon = BuyConfirmation.FindChild("DiamondButtton").GetChild(1).GetComponent<Image>();

        BuyConf_Value = BuyConfirmation.FindChild("DiamondButtton").GetChild(0).GetComponent<Text>();

        BuyConf_Title = BuyConfirmation.FindChild("Back/Border/Title/Title").GetComponent<Text>();

        BuyConf_Descrip = BuyConfirmation.FindChild("Description").GetComponent<Text>();

        BuyConf_Image = BuyConfirmation.FindChild("Icone").GetComponent<Image>();

        // Loads the per-level requirement table from XML; only the dictionary it returns is kept.
        LevelReqRep = XMLParsing.ReadXml_Level_JustRepoReq();


        // Index of the last played level. It gates the second tutorial (tempint + 1 == 3) and the
        // random prompts (every third value, including 0).
        int tempint = DataBase.GetInt(DataBase.Keys.LastTempLevel);

        // A stored 0 means the first map tutorial has not been finished yet.
        if (DataBase.GetInt(DataBase.Keys.MapTutorial_1) == 0)
        {
            if (Tutorial.Instance)
            {
                Tutorial.Instance.StartMapTutorial();
            }
        }
        else
            // Kept when the second map tutorial starts below: a Destroy here would end it that same frame.
            if (Tutorial.Instance && (DataBase.GetInt(DataBase.Keys.MapTutorial_2) != 0 || tempint + 1 != 3)) Destroy(Tutorial.Instance.gameObject);




        // Tutorial And Random Offers--------->
        if (DataBase.GetInt(DataBase.Keys.MapTutorial_2) == 0)
        {
            // The second tutorial starts only when the last played level index is 2, so the next
            // level is level 3.
            if(tempint+1 == 3)
            if (Tutorial.Instance)
            {
                Tutorial.Instance.StartMapTutorial2();
            }
        }
        else
        {
            
            if (Tutorial.Instance) Destroy(Tutorial.Instance.gameObject);
            // Prompts are considered only when tempint is a multiple of 3, for example 0, 3 or 6.
            if (tempint % 3 ==0)
            {
                // Unity's integer Random.Range excludes the upper bound, so rnd is 1 to 14. Only
                // values 1 to 3 lead to a prompt, each with odds of 1 in 14.
                int rnd = UnityEngine.Random.Range(1, 15);

                switch (rnd)
                {
                    case 1:
                        // int.Parse throws if the stored string is not a number, so the stored
                        // flag must always hold one.
                        int value = int.Parse(DataBase.GetSecureString(DataBase.Keys.BuySpecialOffer,MainMenu.FinalAppleId));
                        if (value == 0)
                        {
                            MyTime.IInvoke(() =>
                            {
                                StartCreatingSpecialOffer();
                            }, 1f);
                        }
                        break;
                    case 2:
                        int value2 = int.Parse(DataBase.GetSecureString(DataBase.Keys.GiveRate,MainMenu.FinalAppleId));
                        if (value2 == 0)
                        {
                            MyTime.IInvoke(() =>
                            {
                                StartCreatingGivRate();
                            }, 1f);
                        }
                        else
                            if (value2 == 2 && MaxLevel % 10 == 0)
                            {
                                MyTime.IInvoke(() =>
                                {
                                    StartCreatingGivRate();
                                }, 1f);            
                            }
                        break;
                    case 3:
                        int value3 = int.Parse(DataBase.GetSecureString(DataBase.Keys.Share , MainMenu.FinalAppleId));
                        if (value3 == 0)
                        {
                            MyTime.IInvoke(() =>
                            {
                                StartSharing();
                            }, 1f);
                        }
                        break ;
                }
            }
        }

        // "-1" is the username for a player who has not registered; online status and rank calls
        // are skipped for such a player.
        if (RegisterManager.username != "-1")
        {
            Client.Instance.GetPlayerLevelStatus(RegisterManager.username, CallBack_GetLevelStatuse);
        }
	}

    /// <summary>
    /// Uploads better local times through CallBack_GetLevelStatuse, then refreshes the rank panel
    /// for LastLevelClicked. Levels up to MaxLevel have a rank to fetch; for any higher level, such
    /// as the open next level, the error panel is shown instead.
    /// </summary>
    public void UpdateLevels()
    {
        if (RegisterManager.username != "-1") // Update Status and Insert ---------> 
        {
            Client.Instance.GetPlayerLevelStatus(RegisterManager.username, CallBack_GetLevelStatuse);
            if (LastLevelClicked <= MaxLevel)
            {
                LevelsInformation.Instance.GetRankButton.SetActive(false);
                LevelsInformation.Instance.LevelError.SetActive(false);
                Client.Instance.GetPlayerOveralRank(RegisterManager.username, LastLevelClicked.ToString(), CallBack_GetPlayerRank);
            }
            else
            {
                LevelsInformation.Instance.GetRankButton.SetActive(false);
                LevelsInformation.Instance.LevelError.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Compares each completed local level with the server's list and builds an upload of only the
    /// new or improved times. Example: local time 95 against a server score of 120 is sent, since a
    /// lower time counts as better; 130 against 120 is not sent.
    /// </summary>
    void CallBack_GetLevelStatuse(string [] levels ,  string[] scores)
    {
        List<string> lvl = new List<string>();
        List<string> time = new List<string>();

        // The loop stops one short of the array length, so the last element after splitting is
        // never examined.
        for (int i = 0; i < LevelStauses.Length - 1; ++i)
        {
            if (LevelStauses[i] != "0")
            {
                int socrid = -1;
                int score =int.Parse( LevelTimes[i]);
                // Searches the server's level list for level i + 1. The search stops at the first
                // empty entry, and if several entries match, the last one wins.
                for (int j = 0; j < levels.Length; ++j)
                {
                    if (levels[j].Length == 0)
                        break;
                    if (int.Parse(levels[j]) == (i + 1))
                    {
                        socrid = j;
                    }
                }
                if (socrid == -1)
                {
                    lvl.Add((i+1).ToString());
                    time.Add(score.ToString());
                }
                else
                {
                    if (score < int.Parse(scores[socrid]))
                    {
                        lvl.Add((i+1).ToString());
                        time.Add(score.ToString());
                    }
                }
            }
        }

        // Nothing is sent when no level qualifies, so an unchanged record makes no server call.
        if(lvl.Count != 0 && time.Count != 0 )
            Client.Instance.SetPlayerLevelStatus(new string[]{ RegisterManager.username } , lvl.ToArray() , time.ToArray());
    }

    private void CreateRateAdvertise()
    { 
    

    }

    /// <summary>
    /// Creates all 120 level buttons and places each into its season and panel. Completed levels
    /// show a number and medal, the next level is unlocked and pulses, and the rest are locked.
    /// Then it snaps to the season and panel of the last played level.
    /// </summary>
    void InitilizeLevels()
    {
        MaxLevel = int.Parse(DataBase.GetSecureString(DataBase.Keys.CurrentLevel,MainMenu.FinalAppleId));
	    string str= DataBase.GetSecureString(DataBase.Keys.LevelsStatus,MainMenu.FinalAppleId);
        LevelTimes = DataBase.GetSecureString(DataBase.Keys.LevelTimeStatue , MainMenu.FinalAppleId).Split(',');

        string[] splited = str.Split(','); 

        //Create Level Button
        Transform[] levelButtons = new Transform[120];
        for (int i = 0; i < 120; ++i)
        {
            levelButtons[i] = Instantiate(LevelPrefab)as Transform;
        }
        //Initilize Them 
        for (int i = 1; i <= 120; ++i)
        {
            var leveltrans = levelButtons[i - 1];
            var Child = leveltrans.GetChild(1);//Ok Button
            var Child2 = leveltrans.GetChild(0);//Lock Button
            
            Text tmptext = Child.FindChild("Image/Dis").GetComponent<Text>();
            Text tmptext_ = Child2.FindChild("Image/Dis").GetComponent<Text>();

            leveltrans.gameObject.SetActive(true);

            // Places the first 15 levels of each 30-level season in Levels_1 and the rest in
            // Levels_2. Example: i = 47 gives season (46 / 30) = 1, and threshold 2 * 30 - 15 =
            // 45, so 47 goes to Levels_2.
            if (i <= (((i - 1) / 30 + 1) * 30) - 15)
            {
                leveltrans.parent = LevelS_Root[(i - 1) / 30].FindChild("Panel/Levels_1");
            }
            else
                leveltrans.parent = LevelS_Root[(i - 1) / 30].FindChild("Panel/Levels_2");

            leveltrans.localScale = Vector3.one;
            if (i <= MaxLevel)
            {
                Child.gameObject.SetActive(true);
                // Label restarts from 1 in each season: level 47 shows 17.
                tmptext.text = (((i - 1) % 30) + 1).ToString();
                // The saved status for a completed level is used as an index into Medals, so it
                // must lie within the array.
                Child.GetChild(1).GetComponent<Image>().sprite = Medals[int.Parse(splited[i - 1])];
            }
            else if(i == MaxLevel + 1)
            {
                Child2.gameObject.SetActive(true);
                Child2.GetChild(0).gameObject.SetActive(true);
                Child2.GetChild(2).gameObject.SetActive(false);
                tmptext_.text = (((i - 1) % 30) + 1).ToString();
                tmptext_.transform.parent.gameObject.SetActive(true);
                // Pulses the next playable level between its scale and 1.1 every second, back and
                // forth without end.
                Hashtable ha = new Hashtable();
                ha.Add("scale" , new Vector3(1.1f , 1.1f,1));
                ha.Add("time" , 1);
                ha.Add("looptype" , iTween.LoopType.pingPong);
                ha.Add("easetype" , iTween.EaseType.linear);
             iTween.ScaleTo(leveltrans.gameObject, ha);
            }
                    
            else
            {
                Child2.gameObject.SetActive(true);
            }
	        leveltrans.GetComponent<OneLevel>().LevelIndex = i;
        }

        int lastime =DataBase.GetInt(DataBase.Keys.LastTempLevel);
        // Chooses the season from the last played level, then the level panel within it. Example:
        // lastime = 40 gives level 41, which is at most 60, so season 2; 41 is at most 45, so
        // panel 1.
        if (lastime + 1 <= 30)
        {
            On_Season_Part1_Clicked();
            if (lastime + 1 <= 15)
            {
                LevelSnap[0].GoToPoint(1);
            }
            else
                LevelSnap[0].GoToPoint(2);

            // Opening the season 0.75 s later lets the season snap run first. The flag is cleared
            // either way, so only one map load is affected.
            MyTime.IInvoke( ()=> { if (!ISFROMMENU)Spring_Clicked();  ISFROMMENU = false; }, .75f);

            ReservedLEvelId = 0;
        }
        else if (lastime + 1 <= 60)
        {
            On_Season_Part2_Clicked();
            if (lastime + 1 <= 45)
            {
                LevelSnap[1].GoToPoint(1);
            }
            else
                LevelSnap[1].GoToPoint(2);
            MyTime.IInvoke( ()=>{if(!ISFROMMENU)Summer_Clicked();  ISFROMMENU = false ;} , .75f );
            ReservedLEvelId = 1;
        }
        else if (lastime + 1 <= 90)
        {
            On_Season_Part3_Clicked();
            if (lastime + 1 <= 75)
            {
                LevelSnap[2].GoToPoint(1);
            }
            else
                LevelSnap[2].GoToPoint(2);
            MyTime.IInvoke( ()=>  { if (!ISFROMMENU)Fall_Clicked(); ISFROMMENU = false; }, .75f);
            ReservedLEvelId = 2;
        }
        else
        {
            On_Season_Part4_Clicked();
            if (lastime + 1 <= 105)
            {
                LevelSnap[3].GoToPoint(1);
            }
            else
                LevelSnap[3].GoToPoint(2);
            MyTime.IInvoke( ()=>{if(!ISFROMMENU)Winter_Clicked();  ISFROMMENU = false;} , .75f);
            ReservedLEvelId = 3;
        }
    }

   public void OnCharecterClicked()
    {
        AudioManager.Instance.ButtonDown();
        CharceterRoot.SetActive(true);
        CharceterRoot.GetComponent<CanvasGroup>().alpha = 1f;
        StartCoroutine(ScaleUp(CharceterRoot.transform, Vector3.zero, Vector3.one, 0.15f));
        
    }


    /// <summary>
    /// Grows trans from 'from' to 'to' in about 'time' seconds, stepping once per frame with
    /// MyTime.DeltaTime. Example: time 0.15 gives rate of about 6.67, so near 60 fps it takes about
    /// 9 frames. Vector3.Lerp clamps past 1, so the last frame lands exactly on 'to'. The callback
    /// runs after that.
    /// </summary>
    IEnumerator ScaleUp(Transform trans , Vector3 from  , Vector3 to , float time   , Action callback = null)
    {
        float i = 0;
        float rate = 1 / time;
        while (i < 1)
        {
            i += MyTime.DeltaTime * rate;
            Vector3 delta = Vector3.Lerp(from, to, i);
            trans.localScale = new Vector3(delta.x, delta.y, delta.z);
            yield return null;
        }
        if (callback != null)
        {
            callback();
        }
    }
    
    void CallBack_GetBestPlayer(Client.RankPlayer bestPlayer)
    {
        LevelsInformation.Instance.SetBestPlayerGlobal(bestPlayer);
    }
    
    void CallBack_GetPlayerRank(string levelrank , string globalrank )
    {
        LevelsInformation.Instance.SetPlayerRank(levelrank, globalrank);
        LevelsInformation.Instance.GetRankButton.SetActive(true);
    }
    
    /// <summary>
    /// Only completed levels and the next open one (level &lt;= MaxLevel + 1) open the info panel;
    /// clicks on locked levels do nothing.
    /// </summary>
    public void OnLevelClicked(int level)
    {
         LastLevelClicked = level;

        if (level <= MaxLevel + 1)
        {            
            AudioManager.Instance.ButtonDown();
            InLevelInformationActive = true;
            ActiveLevel = level;

            Client.Instance.GetBestPlayerInLevel(level.ToString(), CallBack_GetBestPlayer);


            if (RegisterManager.username != "-1")
            {
                print(level);
                print(MaxLevel);

                if (level <= MaxLevel)
                {
                    LevelsInformation.Instance.GetRankButton.SetActive(false);
                    LevelsInformation.Instance.LevelError.SetActive(false);
                    Client.Instance.GetPlayerOveralRank(RegisterManager.username, level.ToString(), CallBack_GetPlayerRank);
                }
                else
                {
                    LevelsInformation.Instance.GetRankButton.SetActive(false);
                    LevelsInformation.Instance.LevelError.SetActive(true);
                }

            }

            // Best time is stored in seconds and split for display: 125 becomes 2 minutes 5
            // seconds.
            int bestTime = int.Parse(LevelTimes[ActiveLevel - 1]);
            
            int minutes = bestTime/60;
            int seconds = bestTime%60;

            LevelsInformation.Instance.CreateLevel(ActiveLevel , minutes , seconds);
            if (Tutorial.Instance)
            {
                Tutorial.Instance.Map_OnLevelClicked(); ;
            }

            if (Instance)
            {
                // Instance is this object once Awake has run, so this refreshes the rank and
                // uploads through the same path as UpdateLevels.
                Instance.UpdateLevels();
            }
        }
    }

   public  void OnLevelInfoCloseClicked()
    {
        AudioManager.Instance.ButtonDown();
        InLevelInformationActive = false;
    }

    /// <summary>
    /// Locks both the season scroller and the first level scroller and sets TutorialMode, so drag
    /// callbacks are then ignored.
    /// </summary>
    public void DisableScroll()
    {
        FirstScroll.enabled = false;
        TutorialMode = true;
        ScrollsInLevel[0].enabled = false;
    }


    /// <summary>
    /// Runs when any ScrollRectSnap starts dragging, and the On_*_Part handlers call it directly.
    /// In season view it shows the icons and hides the trucks. It disables the four truck buttons
    /// until OnSnapComplete turns them back on. Note that OnSnapComplete re-enables them only in
    /// the season branch.
    /// </summary>
    void OnDragStart()
    { 
        if(TutorialMode)
            return ;
        if (InLevelMode == false)
        {
            
            Activate_SeasonIcon();
            DeActivateTruck();
            SnapInLevel = false;
        }
        else
        {
            SnapInLevel = true;
        }
        TraktorButton[0].interactable = false;
        TraktorButton[1].interactable = false;
        TraktorButton[2].interactable = false;
        TraktorButton[3].interactable = false;
    }


    /// <summary>
    /// Fills the indicator for the snapped season and empties the other three. Example: id = 2
    /// empties 3, 0 and 1 through the % 4 wrap.
    /// </summary>
    void ActivateSeasonScrolImage(int id)
    {
        S_S_I_O[id].fillAmount = 1;
        S_S_I_O[(id+1)%4].fillAmount=0;
        S_S_I_O[(id+2)%4].fillAmount=0;
        S_S_I_O[(id+3)%4].fillAmount=0;
    }
    /// <summary>
    /// The level scroller has two pages, so id is reduced modulo 2.
    /// </summary>
    void ActivateSeasonScrolImage_2(int id)
    {
        S_S_I_O_2[id%2].fillAmount = 1;
        S_S_I_O_2[(id +1) % 2].fillAmount = 0;
    }


    /// <summary>
    /// In season view it marks the snapped season, makes its background fully opaque and records it
    /// in ReservedLEvelId; the truck appears only when no level view is open. In level view it only
    /// updates the two-page indicator.
    /// </summary>
    void OnSnapComplete(int id)
    {
        if (SnapInLevel == false)
        {
            MyTime.IInvoke(() =>
            {
                ActivateSeasonScrolImage(id);
            }, .1f);

            Color tempolarColor = SeasonBack[id].color;
            SeasonBack[id].color = new Color(tempolarColor.r, tempolarColor.g, tempolarColor.b, 1);
            if (InLevelMode == false)
            {
                ReservedLEvelId = id;
                ActivateTruck(id);
            }
            else
            {
                ReservedLEvelId = id;
            }
            TraktorButton[0].interactable = true;
            TraktorButton[1].interactable = true;
            TraktorButton[2].interactable = true;
            TraktorButton[3].interactable = true;
        }
        else
        {
            ActivateSeasonScrolImage_2(id);
            //Level snaped
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackClicked();
        }
    }


    /// <summary>
    /// Opens the spring levels; the other three season handlers follow the same steps with their
    /// own index. SnapInLevel is set first, so snaps from here on are treated as level snaps. Only
    /// this handler notifies the tutorial.
    /// </summary>
    public void Spring_Clicked()
    {
        SnapInLevel = true;
        AudioManager.Instance.ButtonDown();
        ActiveLevelSnap = LevelSnap[0];
        ActiveSrolInLEvel = ScrollsInLevel[0];
        S_S_I_O_2[0].sprite = Season_4_Icon[0];
        S_S_I_O_2[1].sprite = Season_4_Icon[0];
        Activate_Level(0);
        DeActivate_SeasonIcon();
        DeActivateTruck();
        // Fills indicator 0 and empties indicator 1; the same call in the other seasons fills that
        // season's own index.
        ProgressSeasonScrolImage(1, 1, 0);

        CameraFade.StartAlphaFade(Color.black, true, 0.5f, 0, () =>
        {
            print("jdhfhf");
        });

        // Syncs the two-page indicator with the position the level scroller already has.
        OnValuChange_2(ActiveSrolInLEvel.normalizedPosition);

        if (Tutorial.Instance)
            Tutorial.Instance.Map_OnSpringClicked();
    }
    public void Summer_Clicked()
    {
        SnapInLevel = true;
        AudioManager.Instance.ButtonDown();
        ActiveLevelSnap = LevelSnap[1];
        ActiveSrolInLEvel = ScrollsInLevel[1];
        S_S_I_O_2[0].sprite = Season_4_Icon[1];
        S_S_I_O_2[1].sprite = Season_4_Icon[1];
        Activate_Level(1);
        DeActivate_SeasonIcon();
        DeActivateTruck();
        ProgressSeasonScrolImage(1, 0, 1);

        CameraFade.StartAlphaFade(Color.black, true, 0.5f, 0, () =>
        {
            print("jdhfhf");
        });

        OnValuChange_2(ActiveSrolInLEvel.normalizedPosition);

    }
    public  void Fall_Clicked()
    {
        SnapInLevel = true;
        AudioManager.Instance.ButtonDown();
        ActiveLevelSnap = LevelSnap[2];
        ActiveSrolInLEvel = ScrollsInLevel[2];
        S_S_I_O_2[0].sprite = Season_4_Icon[2];
        S_S_I_O_2[1].sprite = Season_4_Icon[2];
        Activate_Level(2);
        DeActivate_SeasonIcon();
        DeActivateTruck();

        CameraFade.StartAlphaFade(Color.black, true, 0.5f, 0, () =>
        {
            print("jdhfhf");
        });

        ProgressSeasonScrolImage(1, 1, 2);

        OnValuChange_2(ActiveSrolInLEvel.normalizedPosition);

    }
    public  void Winter_Clicked()
    {
        SnapInLevel = true;
        AudioManager.Instance.ButtonDown();
        ActiveLevelSnap = LevelSnap[3];
        ActiveSrolInLEvel = ScrollsInLevel[3];
        S_S_I_O_2[0].sprite = Season_4_Icon[3];
        S_S_I_O_2[1].sprite = Season_4_Icon[3];
        Activate_Level(3);
        DeActivate_SeasonIcon();
        DeActivateTruck();
        ProgressSeasonScrolImage(1, 2, 3);

        CameraFade.StartAlphaFade(Color.black, true, 0.5f, 0, () =>
        {
            print("jdhfhf");
        });

        OnValuChange_2(ActiveSrolInLEvel.normalizedPosition);

    }

    //-----------------Level Toggle
    private void Activate_Level(int id)
    {
	    S_S_I_2ORoot.SetActive(true);
		S_S_I_ORoot.SetActive(false);
        FirstScroll.enabled = false;
        InLevelMode = true;
        SeasonButton[id].SetActive(false);
        ActiveDepthLevel++;
        LevelS_Root[id].gameObject.SetActive(true);
        LevelS_Root[(id + 1) % 4].gameObject.SetActive(false);
        LevelS_Root[(id + 2) % 4].gameObject.SetActive(false);
        LevelS_Root[(id + 3) % 4].gameObject.SetActive(false);


    }
    /// <summary>
    /// Reverses Activate_Level for whichever season is open: it hides all four level scrollers and
    /// returns the depth count to the season view.
    /// </summary>
    private void DeActivate_Level()
    {
	    S_S_I_2ORoot.SetActive(false);
		S_S_I_ORoot.SetActive(true);
        FirstScroll.enabled = true;
        InLevelMode = false;
        ActiveDepthLevel--;
        LevelS_Root[0].gameObject.SetActive(false);
        LevelS_Root[1].gameObject.SetActive(false);
        LevelS_Root[2].gameObject.SetActive(false);
        LevelS_Root[3].gameObject.SetActive(false);
    }
    ///----------Season Icons Toggle
    public void Activate_SeasonIcon()
    {
        Season_Icone[0].gameObject.SetActive(true);
        Season_Icone[1].gameObject.SetActive(true);
        Season_Icone[2].gameObject.SetActive(true);
        Season_Icone[3].gameObject.SetActive(true);
    }
    private void DeActivate_SeasonIcon()
    {
        Season_Icone[0].gameObject.SetActive(false);
        Season_Icone[1].gameObject.SetActive(false);
        Season_Icone[2].gameObject.SetActive(false);
        Season_Icone[3].gameObject.SetActive(false);
    }

    //--------------- Truck Toggle

    public void ActivateTruck(int id)
    {
        AnimatedTrucks[id].SetActive(true);
        SeasonButton[id].SetActive(true);
        Season_Icone[id].SetActive(false);
        AnimatedTrucks[(id + 1) % 4].SetActive(false);
        AnimatedTrucks[(id + 2) % 4].SetActive(false);
        AnimatedTrucks[(id + 3) % 4].SetActive(false);
    }
    public void DeActivateTruck()
    {
        AnimatedTrucks[0].SetActive(false);
        AnimatedTrucks[1].SetActive(false);
        AnimatedTrucks[2].SetActive(false);
        AnimatedTrucks[3].SetActive(false);
    }

    //Back Button
    public void OnBackClicked()
    {
        if (InLevelInformationActive)
            return;

        AudioManager.Instance.ButtonDown() ;
        if (ActiveDepthLevel == 0)
        {
			AudioManager.Instance.SavePlaybackTime() ;
            LoadingLEvel.LevelName = "MainMenu";
            Application.LoadLevel("Loading");
        }
        else if (ActiveDepthLevel == 1)
        {
            if (Tutorial.Instance)
                return;
            TraktorButton[0].interactable = true;
            TraktorButton[1].interactable =true;
            TraktorButton[2].interactable = true;
            TraktorButton[3].interactable = true;
            DeActivate_Level();
            ActivateTruck(ReservedLEvelId);
            CameraFade.StartAlphaFade(Color.black, true, 0.5f, 0, () =>
            {
                print("jdhfhf");
            });
        }
    }

    //Update For Scroll Change
    public void OnValuChange(Vector2 value)
    {
        if (value.x > LastScrollPos)
        {
            if (value.x <= 0.344f)//First to Sec
            {
                BackScreenSwap(value.x / 0.344f, 0, 1);
            }
            else if (value.x <= 0.688f)//Sec to Third
            {

                BackScreenSwap((value.x - 0.344f) / 0.344f, 1, 2);
            }
            else//Third to Fourth
            {
                BackScreenSwap((value.x - 0.688f) / 0.344f, 2, 3);
            }
        }
        else
        {
            if (value.x <= 0.344f)//Sec to First
            {
                BackScreenSwap(1 - (value.x) / 0.344f, 1, 0);
            }
            else if (value.x <= 0.688f)//Third to Sec
            {

                BackScreenSwap(1 - (value.x - 0.344f) / 0.344f, 2, 1);
            }
            else//Fourth to Third
            {
                BackScreenSwap(1 - (value.x - 0.688f) / 0.344f, 3, 2);
            }
        }
        LastScrollPos = value.x;
    }

    /// <summary>
    /// One segment covers the whole level scroller. Any x of 0.999 or more gives a progress of at
    /// least 1, which Image.fillAmount clamps to full.
    /// </summary>
    public void OnValuChange_2(Vector2 value)
    {
        if (value.x > LastScrollPos_2)
        {
            //First to Sec
            ProgressSeasonScrolImage_2(value.x / (0.999f), 0, 1);
        }
        else
        {
            ProgressSeasonScrolImage_2(1 - (value.x) / (0.999f), 1, 0);
        }
        LastScrollPos_2 = value.x;
    }

    /// <summary>
    /// Keeps the first background opaque and fades the second over it: the second's alpha follows
    /// Progress, and it is sorted one order above the first.
    /// </summary>
    private void BackScreenSwap(float Progress, int first, int sec)
    {
        SeasonBack[first].color = Color.white;
        Color tempColor_Sec = SeasonBack[sec].color;

        SeasonBack[sec].color = new Color(tempColor_Sec.r, tempColor_Sec.g, tempColor_Sec.b, Progress);
        SeasonBack[sec].sortingOrder = SeasonBack[first].sortingOrder + 1;
        ProgressSeasonScrolImage(Progress, first, sec);
    }
    private void ProgressSeasonScrolImage(float Progress, int first, int sec)
    {
        S_S_I_O[first].fillAmount = 1 - Progress;
        S_S_I_O[sec].fillAmount = Progress;
    }
    private void ProgressSeasonScrolImage_2(float Progress, int first, int sec)
    {
        S_S_I_O_2[first].fillAmount = 1 - Progress;
        S_S_I_O_2[sec].fillAmount = Progress;
    }



    /// <summary>
    /// The scene to open is passed through LoadingLEvel.LevelName and loaded by the Loading scene;
    /// the music position is saved first.
    /// </summary>
    public void OnWorkShopClicked()
    {
        AudioManager.Instance.ButtonDown();
		AudioManager.Instance.SavePlaybackTime() ;
        LoadingLEvel.LevelName = "Workshop";
        Application.LoadLevel("Loading");
    }
    public void OnTechnologyClicked()
    {
        AudioManager.Instance.ButtonDown();
		AudioManager.Instance.SavePlaybackTime() ;
        LoadingLEvel.LevelName = "Technology";
        Application.LoadLevel("Loading");
    }

    //-----------Special Behaviours

    public void On_Season_Part1_Clicked()
    {
        AudioManager.Instance.ButtonDown();
        OnDragStart();
        snap.GoToPoint(1);
    }
    public void On_Season_Part2_Clicked()
    {
        AudioManager.Instance.ButtonDown();
        OnDragStart();
        snap.GoToPoint(2);
    }
    public void On_Season_Part3_Clicked()
    {
        AudioManager.Instance.ButtonDown();
        OnDragStart();
        snap.GoToPoint(3);
    }
    public void On_Season_Part4_Clicked()
    {
        AudioManager.Instance.ButtonDown();
        OnDragStart();
        snap.GoToPoint(4);
    }

    /// <summary>
    /// ActiveLevelSnap is set only by the season click handlers, so one of them must have run
    /// before the level part handlers are used.
    /// </summary>
    public void On_Level_Part1_Clicked()
    {
        AudioManager.Instance.ButtonDown();
        OnDragStart();
        ActiveLevelSnap.GoToPoint(1);
    }
    public void On_Level_Part2_Clicked()
    {
        AudioManager.Instance.ButtonDown();
        OnDragStart();
        ActiveLevelSnap.GoToPoint(2);
    }

    //--------------------Buy Confimation

    public void CreateBuyConfimation(Sprite buttonIcon, Sprite Icon, string value, string Desc, string title, PurchaseProduct Selectedpr)
    {
        BuyConf_But_Icon.sprite = buttonIcon;
        BuyConf_Descrip.text = Desc;
        BuyConf_Image.sprite = Icon;
        BuyConf_Title.text = title;
        BuyConf_Value.text = value;
        BuyConf_SelectedProduct = Selectedpr;
        JuiceUp.Instance.Scale(BuyConfirmation, 1.2f, 0.5f, false);
        Move.Instance.TweenfloatCAnvasGroupAlpha(BuyConfirmation.GetComponent<CanvasGroup>(), 0, 1f, 0.25f, false);
        BuyConfirmation.gameObject.SetActive(true);
    }
    public void On_BuyConfirmationClicked()
    {
        AudioManager.Instance.ButtonDown();

        // The panel closes only when the product reports a confirmed purchase; otherwise it stays
        // open.
        if (BuyConf_SelectedProduct.PurchacedConfirmed())
        {
            MoneyManager.Instance.SaveCurrencyToDB();
            var temp = BuyConfirmation.GetComponent<CanvasGroup>();
            // Waits the same 0.25 s as the fade, then hides the panel and resets alpha and scale
            // so the next CreateBuyConfimation starts from a full-size, visible panel.
            MyTime.IInvoke_Not_Global(() =>
            {
                BuyConfirmation.gameObject.SetActive(false);
                temp.alpha=1f;
                BuyConfirmation.localScale = new Vector3(1, 1, 1);
                MoneyScreenRoot.GetComponent<MoneyScreenManager>().MoneyScreenOkClecked();
            }, 0.25f);
            Move.Instance.TweenfloatCAnvasGroupAlpha(temp, 1f, 0f, 0.25f, false);
        }
    }

    /// <summary>
    /// Same close as On_BuyConfirmationClicked but without the button sound or the purchase check.
    /// </summary>
    public void On_BuyConfirmationClicked_Confirmed()
    {   
            var temp = BuyConfirmation.GetComponent<CanvasGroup>();
			MoneyManager.Instance.SaveCurrencyToDB() ;
            MyTime.IInvoke_Not_Global(() =>
            {
                BuyConfirmation.gameObject.SetActive(false);
                temp.alpha = 1f;
                BuyConfirmation.localScale = new Vector3(1, 1, 1);
                MoneyScreenRoot.GetComponent<MoneyScreenManager>().MoneyScreenOkClecked();
            }, 0.25f);
            Move.Instance.TweenfloatCAnvasGroupAlpha(temp, 1f, 0f, 0.25f, false);
    }
    /// <summary>
    /// Closes with the same fade and reset but neither saves currency nor notifies the money
    /// screen.
    /// </summary>
    public void On_Buyconfirmation_Cancel_clicked()
    {
		AudioManager.Instance.ButtonDown() ;
        var temp= BuyConfirmation.GetComponent<CanvasGroup>();
        MyTime.IInvoke_Not_Global(() =>
        {
            BuyConfirmation.gameObject.SetActive(false);
            temp.alpha = 1f;
            BuyConfirmation.localScale = new Vector3(1, 1, 1);
        }, 0.25f);
        Move.Instance.TweenfloatCAnvasGroupAlpha(temp, 1f, 0f, 0.25f, false);
    }

    //----------------------------------
    void StartCreatingSpecialOffer()
    {
        Client.Instance.GetSpecialOfferc(OnSpecialOfferServerCallback);
    }
    
    /// <summary>
    /// The coin value is stored on the offer before its texts are filled and it is shown.
    /// </summary>
    void OnSpecialOfferServerCallback(int realCost , int discount  ,int finalvalue ,  int coin)
    {
        SpecialOfferRef.CoinValue = coin;
        SpecialOfferRef.SetStringsAndShow( coin.ToString(),realCost.ToString(), finalvalue.ToString(), discount.ToString());
    }
    public void SpecialOfferPurchasecOmplete()
    {
        SpecialOfferRef.OnBuyConfirmReturn();
    }


    void StartCreatingGivRate()
    {
        RateUS.Show();
    }

    void StartSharing()
    {
        Share.Show();
    }

    #endregion
    
}
