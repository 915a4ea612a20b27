/*
 * Sends the game's account, leaderboard, store and purchase requests to two HTTP back ends and
 * passes each parsed reply to a callback the caller supplies. Every public request method builds a
 * JSON body and adds an "expiration" header from GetTime and an "HMAC" header from
 * AESEncription.GetHashString over that body keyed by Pie. It then posts the body with Unity's WWW
 * and starts a matching coroutine that waits for the reply, parses it with MiniJSON or JSONObject,
 * and invokes the callback. Saving a transaction and validating a purchase retry themselves
 * through the shared Last* fields, up to three attempts each. Pie and PieNumber are read while
 * every request is built, so they need their values before the first call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using NBidi;
using OneSignalPush.MiniJSON;
using Stopwatch = System.Diagnostics.Stopwatch;
/// <summary>
/// Must sit on an active GameObject, because every request runs as a coroutine started on this
/// component and Unity only runs coroutines on active behaviours.
/// </summary>
public class Client : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it stays null until some Client has woken. If several Client
    /// components exist, the last one to wake is the one kept here.
    /// </summary>
    public static Client Instance;
    /// <summary>
    /// One leaderboard row. Time holds the score or time as text, exactly as it was cut out of the
    /// reply, so callers must convert it themselves if they need a number.
    /// </summary>
    public struct RankPlayer
    {
        public string Time;
        public string Name;
        public RankPlayer(string time, string name)
        {
            this.Time = time;
            this.Name = name;
            
        }
    }
    /// <summary>
    /// Has the same shape as RankPlayer. Inside this class it is only read by
    /// CallBackGetPlayerLevelStatus.
    /// </summary>
    public struct LevelStatus
    {
        public string Time;
        public string Name;
        public LevelStatus(string time , string name)
        {
            this.Time = time;
            this.Name = name;
            
        }
    }

    /// <summary>
    /// Key passed together with each request body to AESEncription.GetHashString; the result
    /// becomes the HMAC header.
    /// </summary>
    public string Pie;
    /// <summary>
    /// Index into the Base64 timestamp where GetTime inserts its length digit. GetTime inserts a
    /// letter at PieNumber plus a value of up to 8 into a 28-character string, so PieNumber must
    /// stay between 0 and 20 or String.Insert throws.
    /// </summary>
    public int PieNumber;
    /// <summary>
    /// Port starts with a colon and ends with a slash, so endpoint paths are appended straight
    /// after Ip + Port with no separator of their own.
    /// </summary>
    public static string Ip = "https://game-api.example";
    public static string Port = ":2052/";
    /// <summary>
    /// Base for the store and top-ten leaderboard requests, which go here instead of to Ip + Port.
    /// </summary>
    public static string StoreServer = "http://203.0.113.10:5000/";
    /// <summary>
    /// The Last* fields hold the arguments of the latest transaction or validation so the failure
    /// coroutines can resend them. All in-flight requests share them, so a newer call overwrites
    /// them before an older request's retry reads them.
    /// </summary>
    private string LastProductId;
    private string LastTokken;
    private string LastUsername;
    private string LastPayload;
    private Action<bool> LastCallback;
    public int TimeOut = 600;
    /// <summary>
    /// Runs before any Start, so other components can reach Instance from their own Start.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
    }
    /// <summary>
    /// The CallBack* methods below only print what they receive. None of the request methods here
    /// calls them.
    /// </summary>
    void CallBackGetServerTime(DateTime time)
    {
        print(time);
    }
    void CallBackSetRegisterUser(string Status)
    {
        print(Status);
    }
    void CallBackSetUserLogin(bool Statuse)
    {
        print(Statuse);
    }
    void CallBackSetLevelFinished(string BestTime, string BestTimeUsername, string rank)
    {
        print(BestTime);
        print(BestTimeUsername);
        print(rank);

    }
    void CallBackGetBestPlayersRelated(RankPlayer[] players)
    {
        foreach (RankPlayer player in players)
        {
            // Prints a marker only when a row's name equals "TestUser"; the comparison is
            // case-sensitive.
            if ("TestUser" == player.Name)
            {
                print("Dfdfdfdfd");
            }
        }
    }
    void CallBackGetBestPlayers(RankPlayer[] players)
    {
        foreach (RankPlayer player in players)
        {
            print(player.Name + " : " + player.Time);
        }
    }
    void CallBackGetPlayerLevelStatus(LevelStatus[] levels)
    {
        foreach (LevelStatus level in levels)
        {
            print(level.Name + ": " + level.Time);
        }
    }
    void CallBackSetPlayerLevelStatus(bool fg)
    {
        print(fg);
    }
    void CallBackGetStoreDetail(string detail)
    {
        print(detail);
    }
    void CallBackGetXmlHash(string hash)
    {
        print(hash);
    }
    void CallBackSetUserDiamondCoin()
    {
       
    }
    /// <summary>
    /// Posts a free-text purchase log under the key "log". SendingPurchaseLog only prints the
    /// reply's status and reports nothing back to the caller.
    /// </summary>
    public void SendPurchaseLog(string Log)
    {
        string url = Ip + Port + "V1/purchase_log";
        var data = new Dictionary<string, string>();
        data.Add("log", Log);
        string datafinal = Json.Serialize(data);
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable Headers = new Hashtable();
        Headers.Add("Content-Type", "application/json");
        // Content-Length is given the character count of the JSON text. This matches the UTF-8
        // byte count only while the body is ASCII.
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(SendingPurchaseLog(www));
    }

    /// <summary>
    /// Records a character purchase. The username goes under "id" and the character number is sent
    /// as text under "char_numbers". No result is returned to the caller.
    /// </summary>
    public void SetCharecterBuy(string Username , int CharId)
    {
        string url = Ip + Port + "set_character_bought";
        var data = new Dictionary<string, string>();
        data.Add("id", Username);
        data.Add("char_numbers", CharId.ToString());
        string datafinal = Json.Serialize(data);
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable Headers = new Hashtable();
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(SettingCharecter(www));
    }
   
    public string GetTime()
    {
        // The format always gives 19 ASCII characters, for example 03/07/2024 14:05:09. Base64
        // turns these into 28 characters ending in one '=' pad.
        string time = System.DateTime.UtcNow.ToString(@"MM\/dd\/yyyy HH:mm:ss");
        time = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(time));

        System.Random rand = new System.Random();
        int length = rand.Next(1, 9);
        // Example with PieNumber 5 and length 3: a letter goes in at index 8 of the 28-character
        // string. Then '3' goes in at index 5, which pushes the letter to index 9 and gives 30
        // characters. The letter is inserted first so that PieNumber + length still counts from
        // the unshifted string.
        time = time.Insert(PieNumber + length, ((char)(97 + rand.Next(0, 26))).ToString());
        time = time.Insert(PieNumber, length.ToString());
        return time;
    }
    /// <summary>
    /// Asks the server for its clock. An empty JSON string is sent as the body so the HMAC header
    /// still covers something. The Keep-Alive headers are only set here and in
    /// SetPlayerLevelStatus.
    /// </summary>
    public void GetServerTime(Action<DateTime,bool> Callback)
    {
        string url = Ip + Port + "get_time";
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable Headers = new Hashtable();
        string datafinal = Json.Serialize("");
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        Headers.Add("Keep-Alive", "timeout=120");
        Headers.Add("Connection", "Keep-Alive");
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingServerTime(www, Callback));

    }
    /// <summary>
    /// Registers an account. GettingRegisterUser (SettingRegisterUser) reports the outcome through
    /// the callback as a status word plus the new id, or "-1" when registration fails.
    /// </summary>
    public void SetRegisterUser(string username, string email, string password, Action<string,string> Callback)
    {
        print("RegisterFunction");
        string url = Ip + Port + "register";
        var data = new Dictionary<string, string>();
        // Only the username is trimmed. Surrounding spaces in the email or password are sent as
        // typed.
        username = username.Trim();

        data.Add("username", username);
        data.Add("email", email);
        data.Add("password", password);
        string datafinal = Json.Serialize(data);
        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();

        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());

        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);

        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(SettingRegisterUser(www, Callback));
    }
    /// <summary>
    /// Sends the username under the key "id" rather than "username". The callback gets true for any
    /// successful HTTP reply, whatever the body says.
    /// </summary>
    public void SetUserLogin(string username, string password, Action<bool> Callback)
    {

        string url = Ip + Port + "login";
        var data = new Dictionary<string, string>();
        data.Add("id", username);
        data.Add("password", password);

        string datafinal = Json.Serialize(data);
        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(SettingUserLogin(www, Callback));
    }
    /// <summary>
    /// Reports a finished level. The reply gives the level's best time, who holds it and the
    /// caller's rank, all as strings.
    /// </summary>
    public void SetLevelFinished(string username, string level, string time, Action<string, string, string> Callback)
    {
        string url = Ip + Port + "finish_level";
        var data = new Dictionary<string, string>();
        data.Add("id", username);
        data.Add("level", level);
        data.Add("time", time);
        string datafinal = Json.Serialize(data);
        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());

        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(SettingLevelFinished(www, Callback));


    }
    /// <summary>
    /// Level and Count go into the URL path (Count as the offset segment) and the username travels
    /// in the body. Both print calls only log the URL and body.
    /// </summary>
    public void GetBestPlayersRelated(string Username, string Count, string Level, Action<RankPlayer[], string, int> Callback)
    {
        string url = Ip + Port + "V1/get_rank";

        url = url + "/level/" + Level + "/offset/" + Count.ToString();
        print(url);
        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();

        var data = new Dictionary<string, string>();
        data.Add("id", Username);

        string datafinal = Json.Serialize(data);
        print(datafinal);
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingBestPlayersRelated(
           www, Callback));
    }
    /// <summary>
    /// Works like GetBestPlayersRelated but against the global score ranking, so no level segment
    /// is put in the path.
    /// </summary>
    public void GetGlobalBestPlayersRelated(string Username, string Count, Action<RankPlayer[], string, int> Callback)
    {
        string url = Ip + Port + "V1/get_rank/score";
        url = url + "/offset/" + Count.ToString();
        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();

        var data = new Dictionary<string, string>();
        data.Add("id", Username);

        string datafinal = Json.Serialize(data);
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingGlobalBestPlayersRelated(
           www, Callback));
    }
    /// <summary>
    /// Uses StoreServer rather than Ip + Port. Offcet and Count are placed in the path in that
    /// order.
    /// </summary>
    public void GetGlobalBestPlayers(string Offcet, string Count, Action<RankPlayer[]> Callback)
    {
        string url = StoreServer + "top_ten/ranking/";

        url = url + Offcet.ToString() + "/" + Count.ToString();

        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        string datafinal = Json.Serialize("");
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingGlobalBestPlayers(
           www, Callback));
    }
    /// <summary>
    /// The parameters arrive as Count, offcet, Level but go into the path as level, offset, count.
    /// For example Count "10", offcet "0" and Level "3" give top_ten/level/3/0/10.
    /// </summary>
    public void GetBestPlayers(string Count, string offcet, string Level, Action<RankPlayer[]> Callback)
    {
        string url = StoreServer + "top_ten";

        url = url + "/level/" + Level + "/" + offcet + "/" + Count.ToString();

        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        string datafinal = Json.Serialize("");
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingBestPlayers(
           www, Callback));


    }
    /// <summary>
    /// Fetches the top player of one level. GettingBestPlayerInLevel hands back only the first
    /// entry it parses.
    /// </summary>
    public void GetBestPlayerInLevel(string Level, Action<RankPlayer> Callback)
    {
        string url = Ip + Port + "top_player_level";

        url = url + "/level/" + Level;

        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        string datafinal = Json.Serialize("");
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingBestPlayerInLevel(
           www, Callback));


    }
    /// <summary>
    /// Asks for the caller's per-level results. The callback receives two parallel string arrays
    /// (levels, scores) rather than LevelStatus values.
    /// </summary>
    public void GetPlayerLevelStatus(string UserName, Action<string[], string[]> Callback)
    {
        string url = Ip + Port + "levelsStauts/";
        print(url);
        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        var data = new Dictionary<string, string>();
        data.Add("id", UserName);
        string datafinal = Json.Serialize(data);
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingPlayerLevelStatus(
           www, Callback));


    }
    /// <summary>
    /// Uploads three parallel arrays under "levels", "times" and "id"; the id here is an array, not
    /// a single string. Nothing reports the outcome, because SettingPlayerLevelStatus ignores the
    /// reply.
    /// </summary>
    public void SetPlayerLevelStatus(string[] UserName, string[] Levels, string[] Times)
    {
        string url = Ip + Port + "updateMylevels";

        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        // A Dictionary of string arrays makes MiniJSON emit each value as a JSON array of strings.
        var data = new Dictionary<string, string[]>();
        data.Add("levels", Levels);
        data.Add("times", Times);
        data.Add("id", UserName);
        string datafinal = Json.Serialize(data);
       
        print(datafinal);
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        Headers.Add("Keep-Alive", "timeout=120");
        Headers.Add("Connection", "Keep-Alive");
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(SettingPlayerLevelStatus(
           www));
    }
    /// <summary>
    /// Fetches the store description from StoreServer. The callback receives the "store" field as
    /// text.
    /// </summary>
    public void GetStoreDetail(Action<string> Callback)
    {
        string url = StoreServer + "getStore";


        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        string datafinal = Json.Serialize("");
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingStoreDetail(
         www, Callback));


    }
    public void GetXmlHash(string versioncode, Action<string> Callback)
    {
    }
    /// <summary>
    /// Coin and diamond counts are placed in the URL path, so the HMAC header covers only the id
    /// body. The reply is ignored.
    /// </summary>
    public void SetUserDiamondCoin(string coin, string diamond, string Username)
    {
        string url = Ip + Port + "set_gold_diamond/";
        url += coin + "/" + diamond;

        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        var data = new Dictionary<string, string>();
        data.Add("id", Username);
        string datafinal = Json.Serialize(data);
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(SettingUserDiamondCoin(
         www));


    }
    /// <summary>
    /// Saves a purchase of packageid for Username. iterate picks the attempt: 0 is the first try, 1
    /// the second, and anything else the third. Each failed attempt calls back into this method
    /// with the next value, so a call with the default argument is tried at most three times.
    /// </summary>
    public void SetTransaction(string Username , string packageid,int iterate = 0)
    {
        string url = Ip + Port + "shopping/";
        url += packageid;
        var data = new Dictionary<string, string>();
        data.Add("id", Username);
        // Saved before the request so a failure coroutine can rebuild the same request without its
        // arguments.
        LastUsername = Username;
        LastPayload = packageid;

        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        string datafinal = Json.Serialize(data);

        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        if (iterate == 0)
        {
            StartCoroutine(SettingTransaction(
            www));
        }
        else if(iterate == 1)
        {
            StartCoroutine(SettingTransaction2(
                       www));
        }
        else
        {
            StartCoroutine(SettingTransaction3(
              www));
        }


    }
    /// <summary>
    /// Level is appended to the path and the username goes in the body. The callback gets the level
    /// rank and the global rank, or "-1" for both when the request fails.
    /// </summary>
    public void GetPlayerOveralRank(string username, string level ,  Action<string,string> callback)
    {
        string url = Ip + Port + "get_player_overall_rank/";
        url += level.ToString();


        var data = new Dictionary<string, string>();
        data.Add("id", username);

        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        string datafinal = Json.Serialize(data);
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingPlayerGlobalRank(
         www, callback));
    }
    /// <summary>
    /// Checks a gift code. The callback gets true and the reply's count on success, and false with
    /// 0 on any HTTP error.
    /// </summary>
    public void GetGiftCode( string code, Action<bool,int> Callback)
    {
        string url = Ip + Port + "valid_giftcard";

        var data = new Dictionary<string, string>();
        data.Add("gift_code", code);

        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();

        string datafinal = Json.Serialize(data);

        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingGiftCard(
         www, Callback));



    }
    /// <summary>
    /// The callback gets cost, discount, final price and coin as integers. On an HTTP error the
    /// body is only printed and the callback is never called.
    /// </summary>
    public void GetSpecialOfferc(Action<int,int,int,int> Callback)
    {
        string url = Ip + Port + "get_special_offer";
       
        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        string datafinal = Json.Serialize("");
        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingSpecialOffer(
         www, Callback));
    }
    /// <summary>
    /// Validates a store purchase token. The username argument is not put in the body;
    /// RegisterManager.username is sent instead, or "0" when it equals "-1". iterate 1 is the first
    /// attempt, 2 the second, and anything else the third.
    /// </summary>
    public void ValidateTransacction(string username, string ProductId, string Tokken , Action<bool> CallBack , int iterate = 1)
    {
        string url = Ip + Port + "validate_transaction";


        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();
        string MyUserName;
        if (RegisterManager.username != "-1")
        {
            MyUserName = RegisterManager.username;
        }
        else
        {
            MyUserName = "0";
        }
        var data = new Dictionary<string, string>();
        data.Add("product_id", ProductId);
        data.Add("purchase_token", Tokken);
        data.Add("id", MyUserName);

        string datafinal = Json.Serialize(data);

        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());
        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);
        Headers.Add("HMAC", EncrptedData);
        // The callback, product and token are stored before the request so a failed attempt can
        // call back here with the next iterate.
        LastCallback = CallBack;
        LastProductId = ProductId;
        LastTokken = Tokken;
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        if (iterate == 1)
        {
            StartCoroutine(SendingValidateTransaction(
            www, CallBack));
        }
        else if (iterate == 2)
        {
            StartCoroutine(SendingValidateTransaction2(
            www, CallBack));
        }
        else
        {
            StartCoroutine(SendingValidateTransaction3(
             www, CallBack));
        }

    }
    /// <summary>
    /// Looks up a numeric id for a username. The callback receives t["id"].n converted to text.
    /// </summary>
    public void GetUserNameId(string username,Action<string> Callback)
    {
        string url = Ip + Port + "V1/getid";


        var data = new Dictionary<string, string>();
        data.Add("username", username);

        string datafinal = Json.Serialize(data);
        UTF8Encoding encoding = new UTF8Encoding();

        Hashtable Headers = new Hashtable();

        Headers.Add("Content-Type", "application/json");
        Headers.Add("Content-Length", datafinal.Length);
        Headers.Add("expiration", GetTime());

        string EncrptedData = AESEncription.GetHashString(datafinal, Pie);

        Headers.Add("HMAC", EncrptedData);
        var www = new WWW(url, encoding.GetBytes(datafinal), Headers);
        StartCoroutine(GettingUsernameID(www, Callback));
    }
    /// <summary>
    /// On an HTTP error only the response body is logged and the callback is never invoked.
    /// </summary>
    IEnumerator GettingUsernameID(WWW www, Action<string> Callback)
    {
        yield return www;
        if (www.error == null)
        {


            var t = new JSONObject(www.text);

            JSONObject ID = t["id"];
            if (Callback != null)
            {
                Callback(ID.n.ToString());
            }
        }
        else
        {

            Debug.LogError(www.text);
        }

    }
    /// <summary>
    /// Writes the downloaded bytes to Images/image.png under persistentDataPath, replacing any
    /// earlier file. File.WriteAllBytes throws if the Images folder does not exist.
    /// </summary>
    IEnumerator GetImage(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/Images/image.png", www.bytes);


        }
    }
    
    /// <summary>
    /// DateTime.Parse reads the server's "time" text using the device culture. On failure the
    /// callback gets the local DateTime.Now together with false, so callers must check the flag
    /// before trusting the time.
    /// </summary>
    IEnumerator GettingServerTime(WWW www, Action<DateTime,bool> Callback)
    {
        yield return www;
        if (www.error == null)
        {

            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
            DateTime time = DateTime.Parse(userReq["time"].ToString());
            if (Callback != null)
            {
                Callback(time, true);
            }
        }
        else
        {
            if (Callback != null)
            {
                Callback(DateTime.Now, false);
            }
        }
    }
    /// <summary>
    /// The body is parsed before the error check, so a status and id sent with an error reply are
    /// still read. A missing status stays 0 and falls to the default branch, and a missing id stays
    /// -1.
    /// </summary>
    IEnumerator SettingRegisterUser(WWW www, Action<string,string> Callback)
    {
        yield return www;
        Debug.Log(www.text);
        var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
        int status = 0;
        if (userReq != null && userReq.ContainsKey("status") && userReq["status"] != null)
            int.TryParse(userReq["status"].ToString(), out status);
        int id = -1;
        if (userReq != null && userReq.ContainsKey("id") && userReq["id"] != null)
            int.TryParse(userReq["id"].ToString(), out id);
        if (www.error == null)
        {

            // Only status 201 counts as success. For example, a body with status 201 and id 57
            // yields ("Ok", "57").
            if(status == 201)
            {
                if (Callback != null)
                {
                    Callback("Ok", id.ToString());
                }

            }
            else
            {
                // Codes 1, 2 and 3 are mapped to "Username", "Email" and "Duplicate". Any other
                // code passes the raw reply text as the status word.
                switch (status)
                {
                    case 1:

                        if (Callback != null)
                        {
                            Callback("Username" , "-1");
                        }
                        break;
                    case 2:
                        if (Callback != null)
                        {
                            Callback("Email" , "-1");
                        }
                        break;
                    case 3:
                        if (Callback != null)
                        {
                            Callback("Duplicate" , "-1");
                        }
                        break;
                    default:
                        if (Callback != null)
                        {
                            Callback(www.text, "-1");
                        }
                        break;
                }
            }

        }
        else
        {
            String error = www.error.Substring(0, www.error.Length - 1);
            print(www.text);
            if (error == "409 CONFLICT")
            {
                if (Callback != null)
                {
                    Callback("Duplicate", "-1");
                }

            }
            else if (error == "410 GONE")
            {
                if (Callback != null)
                {
                    Callback("Email", "-1");
                }
            }
            else if (error == "411 LENGTH REQUIRED")
            {

                if (Callback != null)
                {
                    Callback("Username", "-1");
                }
            }
            else
            { if (Callback != null)
                {
                    Callback(www.error,"-1");
                }
            }


        }
       
        
    }
    /// <summary>
    /// Only HTTP success or failure decides the result; the body is never read. A 401 reply
    /// additionally logs a message before reporting false.
    /// </summary>
    IEnumerator SettingUserLogin(WWW www, Action<bool> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            if (Callback != null)
            {
                Callback(true);
            }
        }
        else
        {
            String error = www.error.Substring(0, www.error.Length - 1);
            if (error == "401 UNAUTHORIZED")
            {
                Debug.LogError("Incorrect Login Information");

            }
            if (Callback != null)
            {
                Callback(false);
            }
        }
    }
    /// <summary>
    /// Reads "best_time", "best_username" and "Rank". The keys are case-sensitive, so "Rank" must
    /// keep its capital R. On error only the error is logged and the callback is not called.
    /// </summary>
    IEnumerator SettingLevelFinished(WWW www, Action<string, string, string> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            print(www.text);

            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
            string besttime =userReq["best_time"].ToString();
            string USername = userReq["best_username"].ToString();
            string rank = userReq["Rank"].ToString();
            if (Callback != null)
            {
                Callback(besttime,USername,rank);
            }
        }
        else
        {
            Debug.LogError(www.error);
        }
    }
    /// <summary>
    /// Treats each char as one byte by keeping its low 8 bits, then decodes those bytes as UTF-8.
    /// For example, the two chars U+00C3 U+00A9 become the bytes C3 A9 and decode to "é".
    /// </summary>
    public static string DecodeFromUtf8(string utf8String)
    {
        // copy the string as UTF-8 bytes.
        byte[] utf8Bytes = new byte[utf8String.Length];
        for (int i = 0; i < utf8String.Length; ++i)
        {
            utf8Bytes[i] = (byte)utf8String[i];
        }

        return Encoding.UTF8.GetString(utf8Bytes, 0, utf8Bytes.Length);
    }

    /// <summary>
    /// Parses the body twice: JSONObject supplies the "scores" and "username" arrays, and MiniJSON
    /// supplies "rank" and "index". With no error branch, a failed request never reaches the
    /// callback.
    /// </summary>
    IEnumerator GettingBestPlayersRelated(WWW www, Action<RankPlayer[], string, int> Callback)
    {
        yield return www;
        print(www.text);
        if (www.error == null)
        {
            var t = new JSONObject(www.text);
            JSONObject arr = t["scores"];
            JSONObject arr2 = t["username"];

            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
            string myrank = userReq["rank"].ToString();
            string index = userReq["index"].ToString();
            // The result is sized by the scores array, so the username array must be at least as
            // long. index must be integer text or int.Parse throws.
            RankPlayer[] players = (new RankPlayer[arr.Count]);
            for (int i = 0; i < arr.Count; i++)
            {
                players[i] = new RankPlayer(arr[i].n.ToString(), arr2[i].str.ToString());

            }
            if (Callback != null)
            {
                Callback(players, myrank, int.Parse(index));
            }



        }
    }
    /// <summary>
    /// Same parsing as GettingBestPlayersRelated, except the result is sized by the username array,
    /// so the scores array must be at least as long.
    /// </summary>
    IEnumerator GettingGlobalBestPlayersRelated(WWW www, Action<RankPlayer[], string, int> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            var t = new JSONObject(www.text);
            JSONObject arr = t["scores"];
            JSONObject arr2 = t["username"];

            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
            string myrank = userReq["rank"].ToString();
            string index = userReq["index"].ToString();
            RankPlayer[] players = (new RankPlayer[arr2.Count]);
            for (int i = 0; i < arr2.Count; i++)
            {
                players[i] = new RankPlayer(arr[i].n.ToString(), arr2[i].str.ToString());

            }

            if (Callback != null)
            {
                Callback(players, myrank, int.Parse(index));
            }
        }
    }
    /// <summary>
    /// Expects "usernames" and "scores" as single bracketed strings, not JSON arrays. The brackets
    /// are cut off, the rest is split on commas, and rows are paired by position.
    /// </summary>
    IEnumerator GettingGlobalBestPlayers(WWW www, Action<RankPlayer[]> Callback)
    {


        yield return www;
        if (www.error == null)
        {
            print(www.text);

            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            string usernames = userReq["usernames"].ToString();
            string scores = userReq["scores"].ToString();
            usernames = usernames.Substring(1, usernames.Length - 2);
            scores = scores.Substring(1, scores.Length - 2);
            string[] u1 = usernames.Split(',');
            string[] u2 = scores.Split(',');
            RankPlayer[] players = (new RankPlayer[u1.Length]);
            for (int i = 0; i < u1.Length; i++)
            {
                // Everything up to the first single quote is removed, then the final character.
                // Example: "['ann', 'bob']" becomes "'ann'" and " 'bob'", then "ann" and "bob".
                // Scores "[12, 30]" split into "12" and " 30", keeping the leading space.
                u1[i] = u1[i].Remove(0, u1[i].IndexOf('\'') + 1);
                u1[i] = u1[i].Remove(u1[i].Length - 1, 1);
                players[i] = new RankPlayer(u2[i], u1[i]);

            }


            if (Callback != null)
            {
                Callback(players);
            }

        }
        else
        {
            print(www.text);
        }
    }
    /// <summary>
    /// Works like GettingGlobalBestPlayers, but names are wrapped in double quotes, which are
    /// simply removed. On an HTTP error nothing is printed or returned.
    /// </summary>
    IEnumerator GettingBestPlayers(WWW www, Action<RankPlayer[]> Callback)
    {


        yield return www;
        if (www.error == null)
        {
            print(www.text);

            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            string usernames = userReq["usernames"].ToString();
            string scores = userReq["scores"].ToString();
            usernames = usernames.Substring(1, usernames.Length - 2);
            scores = scores.Substring(1, scores.Length - 2);
            string[] u1 = usernames.Split(',');
            string[] u2 = scores.Split(',');
            RankPlayer[] players = (new RankPlayer[u1.Length]);
            for (int i = 0; i < u1.Length; i++)
            {
                // Example: usernames ["ann","bob"] lose their brackets and split into "\"ann\""
                // and "\"bob\"", which become "ann" and "bob". Each is paired with the score at
                // the same position.
                players[i] = new RankPlayer(u2[i], u1[i].Replace("\"", string.Empty));

            }


            if (Callback != null)
            {
                Callback(players);
            }
        }

    }
    /// <summary>
    /// The "username" and "time" values are split on commas without removing brackets, and only the
    /// first pair reaches the callback. A reply with a single entry yields that entry as is.
    /// </summary>
    IEnumerator GettingBestPlayerInLevel(WWW www, Action<RankPlayer> Callback)
    {


        yield return www;
        if (www.error == null)
        {

            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            string usernames = userReq["username"].ToString();
            string scores = userReq["time"].ToString();

            string[] u1 = usernames.Split(',');
            string[] u2 = scores.Split(',');
            RankPlayer[] players = (new RankPlayer[u1.Length]);
            for (int i = 0; i < u1.Length; i++)
            {

                players[i] = new RankPlayer(u2[i], u1[i].Replace("\"", string.Empty));

            }
            if (Callback != null)
            {
                Callback(players[0]);
            }
        }

    }
    /// <summary>
    /// Strips the outer brackets and splits on commas. Entries are passed on unconverted, so any
    /// quotes or spaces the server includes stay in each string.
    /// </summary>
    IEnumerator GettingPlayerLevelStatus(WWW www, Action<string[], string[]> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            print(www.text);
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            string levels = userReq["levels"].ToString();
            string scores = userReq["scores"].ToString();
            levels = levels.Substring(1, levels.Length - 2);
            scores = scores.Substring(1, scores.Length - 2);
            string[] u1 = levels.Split(',');
            string[] u2 = scores.Split(',');
            if (Callback != null)
            {
                Callback(u1, u2);
            }
        }
        else
        {
            print(www.text);
        }
    }
    /// <summary>
    /// Waits for the reply only. The result is not inspected or reported.
    /// </summary>
    IEnumerator SettingPlayerLevelStatus(WWW www)
    {
        yield return www;
        if (www.error == null)
        {

        }

    }
    /// <summary>
    /// The callback is skipped on error; only the reply body is logged.
    /// </summary>
    IEnumerator GettingStoreDetail(WWW www, Action<string> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            string store = userReq["store"].ToString();
            if (Callback != null)
            {
                Callback(store);
            }



        }
        else
        {
            Debug.LogError(www.text);
        }

    }
    /// <summary>
    /// On success the callback gets the "hash" field, and on any HTTP error it gets "-1".
    /// </summary>
    IEnumerator GettingXmlHash(WWW www, Action<string> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            string hash = userReq["hash"].ToString();
            if (Callback != null)
            {
                Callback(hash);
            }



        }
        else
        {
            if (Callback != null)
            {
                Callback("-1");
            }
        }

    }
    /// <summary>
    /// Waits for the reply only; success and failure are treated alike.
    /// </summary>
    IEnumerator SettingUserDiamondCoin(WWW www)
    {
        yield return www;
        if (www.error == null)
        {


        }
    }
    /// <summary>
    /// First transaction attempt. On error it resends using LastUsername and LastPayload with
    /// iterate 1, which leads to SettingTransaction2.
    /// </summary>
    IEnumerator SettingTransaction(WWW www)
    {
        yield return www;
        if (www.error == null)
        {

        }
        else
        {
            SetTransaction(LastUsername, LastPayload, 1);
        }
    }
    IEnumerator SettingTransaction2(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
         
        }
        else
        {
            // Second attempt failed: iterate 2 falls to SetTransaction's final branch, which
            // starts SettingTransaction3.
            SetTransaction(LastUsername, LastPayload, 2);
        }
    }
    IEnumerator SettingTransaction3(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
         
        }
        else
        {
            // Third failure ends the chain: the error text is handed to SaveToFile.Save and no
            // further attempt is made.
            SaveToFile.Save(www.error);
        }
    }
    /// <summary>
    /// Reads "levelRank" and "GlobalRank" from the reply. Both keys are case-sensitive.
    /// </summary>
    IEnumerator GettingPlayerGlobalRank(WWW www ,  Action<string, string> Callback)
    {
        yield return www;
        if (www.error == null)
        {


            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            string LeverlRank = userReq["levelRank"].ToString();
            string GlobalRank = userReq["GlobalRank"].ToString();
            if (Callback != null)
            {
                Callback(LeverlRank, GlobalRank);
            }

        }
        else
        {
            if (Callback != null)
            {
                Callback("-1", "-1");
            }
        }
    }
    IEnumerator GettingGiftCard(WWW www, Action<bool,int> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            print(www.text);
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            // "count" must be integer text or int.Parse throws before the callback is reached.
            int avg = int.Parse(userReq["count"].ToString());
            if (Callback != null)
            {
                Callback(true, avg);
            }
        }
        else
        {
            if (Callback != null)
            {
                Callback(false, 0);
            }
        }
    }
    IEnumerator GettingSpecialOffer(WWW www, Action<int, int ,int ,int> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            print(www.text);
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;

            // All four fields must be integer text; any one that is not throws and stops the
            // coroutine before the callback is reached.
            int price = int.Parse(userReq["cost"].ToString());
            int Discont = int.Parse(userReq["discount"].ToString());
            int EndCost = int.Parse(userReq["final"].ToString());
            int coin = int.Parse(userReq["coin"].ToString());
            if (Callback != null)
            {
                Callback(price, Discont,EndCost , coin);
            }
        }
        else
        {
            print(www.text);
        }
    }
    /// <summary>
    /// Only prints the reply, whether the request succeeded or failed.
    /// </summary>
    IEnumerator SettingCharecter(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            print(www.text);
         
        }
        else
        {
            print(www.text);
        }
    }
    /// <summary>
    /// First validation attempt. A reply with an HTTP error triggers the second attempt using the
    /// stored product, token and callback.
    /// </summary>
    IEnumerator SendingValidateTransaction(WWW www  , Action<bool> Callback)
    {
        yield return www;
        if (www.error == null)
        {
          print(  www.text);
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
            string Condition = userReq["status"].ToString();
            // MiniJSON turns a JSON true into a bool whose ToString gives "True", which bool.Parse
            // accepts. A status in any form other than true or false text throws FormatException
            // and the callback is never reached.
            bool State = bool.Parse(Condition);
            if (Callback != null)
            {
                Callback(State);
            }
       
        }
        else
        {
            print("Validate Step 1 Failed");
            // Retries with iterate 2. The original Callback argument is not passed on;
            // LastCallback is, which a newer validation may already have replaced.
            ValidateTransacction(RegisterManager.username, LastProductId, LastTokken, LastCallback, 2);
          
            
        }
    }
    IEnumerator SendingValidateTransaction2(WWW www, Action<bool> Callback)
    {
        yield return www;
        if (www.error == null)
        {
            print(www.text);
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
            string Condition = userReq["status"].ToString();
            bool State = bool.Parse(Condition);
            if (Callback != null)
            {
                Callback(State);
            }

        }
        else
        {
            print("Validate Step 2 Failed");
            // iterate 3 falls to ValidateTransacction's final branch, so the next attempt runs in
            // SendingValidateTransaction3.
            ValidateTransacction(RegisterManager.username, LastProductId, LastTokken, LastCallback, 3);
        }
    }
    /// <summary>
    /// Last validation attempt. On success it reports the parsed status, and on an HTTP error it
    /// reports false with no further retry.
    /// </summary>
    IEnumerator SendingValidateTransaction3(WWW www, Action<bool> Callback)
    {
        Stopwatch myTimer = new Stopwatch();
        myTimer.Start();
        if (myTimer.ElapsedMilliseconds > 5000)
        {
            myTimer.Stop();
            myTimer.Reset();
            myTimer.Stop();
            if(Callback != null)
            {
                Callback(false);
            }
        }
        yield return www;
        if (www.error == null)
        {
            print(www.text);
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
            string Condition = userReq["status"].ToString();
            bool State = bool.Parse(Condition);
            if (Callback != null)
            {
                Callback(State);
            }

        }
        else
        {
            print("Validate Step 3 Failed");
            if (Callback != null)
            {
                Callback(false);
            }
           
        }
    }
    /// <summary>
    /// Prints the "status" field of a successful reply. Errors are not reported.
    /// </summary>
    IEnumerator SendingPurchaseLog (WWW www)
    {
        yield return www;
        if (www.error == null)
        {

            print(www.text);
            var userReq = Json.Deserialize(www.text) as Dictionary<string, object>;
            string Condition = userReq["status"].ToString();
            print(Condition);
        }
    }
}
