// Stand-in for the game's server (the real server is not rebuilt). It answers each request that src/Client.cs and
// MoneyScreenManager.heavyDownload send, in the shapes their parsers read, from what it was told: accounts
// registered and best times (whole seconds, lower is better). Data lives in memory. The HMAC and expiration
// headers are ignored. Purchase validation always answers "not valid".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        class Account
        {
            public int Id;
            public string Name, Email, Password;
            public int Coins, Diamonds;
            public Dictionary<int, int> Times = new Dictionary<int, int>();   // level → best time in seconds
            public List<string> Characters = new List<string>();
        }

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        // The seven diamond packs as "i:price:diamonds:discount" lines (Purchase.RialToDiamond); pack 4 is on a 10% discount.
        const string Store = "1:1000:5:0\n2:2000:10:0\n3:3500:20:0\n4:8000:50:10\n5:15000:100:0\n6:28000:200:0\n7:50000:400:0";

        readonly List<Account> accounts = new List<Account>();
        readonly List<string> log = new List<string>();   // purchase logs, shopping records and coin uploads
        HttpListener listener;
        Thread thread;

        public int Port { get; }

        /// <summary>What the server kept so far: purchase logs, shopping records, coin uploads (for tests).</summary>
        public string[] Received { get { lock (log) return log.ToArray(); } }

        public Server(int port) { Port = port; }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
            listener.Close();
            thread.Join();
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }   // the listener was stopped
                (int code, string text) answer;
                try
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    answer = Handle(context.Request.Url.AbsolutePath.Trim('/'), body);
                }
                catch (Exception) { answer = Fail(400); }
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(answer.text);
                    HttpListenerResponse response = context.Response;
                    response.StatusCode = answer.code;
                    response.StatusDescription = Reason(answer.code);
                    response.ContentType = "application/json";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                    response.Close();
                }
                catch (Exception) { }   // the client went away
            }
        }

        (int, string) Handle(string path, string body)
        {
            string[] p = path.Split('/');
            JsonElement b = JsonDocument.Parse(body.Length == 0 ? "\"\"" : body).RootElement;
            Account a;

            if (path == "register")
                return Register(Str(b, "username").Trim(), Str(b, "email").Trim(), Str(b, "password"));
            if (path == "login")
                return (a = Find(Str(b, "id"))) != null && a.Password == Str(b, "password") ? Ok(new { status = 200 }) : Fail(401);
            if (path == "V1/getid")
                return (a = accounts.Find(x => x.Name == Str(b, "username"))) == null ? Fail(404) : Ok(new { id = a.Id });
            if (path == "finish_level")
            {
                if ((a = Find(Str(b, "id"))) == null) return Fail(404);
                int level = int.Parse(Str(b, "level"));
                Best(a, level, int.Parse(Str(b, "time")));
                List<Account> list = ByLevel(level);
                return Ok(new { best_time = list[0].Times[level], best_username = list[0].Name, Rank = Rank(list, a) });
            }
            if (p[0] == "get_player_overall_rank")   // get_player_overall_rank/<level>
                return (a = Find(Str(b, "id"))) == null ? Fail(404)
                    : Ok(new { levelRank = Rank(ByLevel(int.Parse(p[1])), a), GlobalRank = Rank(Overall(), a) });
            if (p[0] == "top_player_level")   // top_player_level/level/<level>
            {
                int level = int.Parse(p[2]);
                List<Account> list = ByLevel(level);
                return list.Count == 0 ? Ok(new { username = "", time = "" })
                    : Ok(new { username = list[0].Name, time = list[0].Times[level].ToString() });
            }
            if (path.StartsWith("V1/get_rank/level/"))   // V1/get_rank/level/<level>/offset/<count>
            {
                int level = int.Parse(p[3]);
                return Around(ByLevel(level), Find(Str(b, "id")), int.Parse(p[5]), x => x.Times[level]);
            }
            if (path.StartsWith("V1/get_rank/score/"))   // V1/get_rank/score/offset/<count>
                return Around(Overall(), Find(Str(b, "id")), int.Parse(p[4]), Score);
            if (path.StartsWith("top_ten/ranking/"))   // top_ten/ranking/<offset>/<count>: items "u'name'"
            {
                List<Account> page = Overall().Skip(int.Parse(p[2])).Take(int.Parse(p[3])).ToList();
                return page.Count == 0 ? Fail(404)
                    : Ok(new { usernames = Brackets(page.Select(x => "u'" + x.Name + "'")), scores = Brackets(page.Select(x => Score(x).ToString())) });
            }
            if (path.StartsWith("top_ten/level/"))   // top_ten/level/<level>/<offset>/<count>: items "\"name\""
            {
                int level = int.Parse(p[2]);
                List<Account> page = ByLevel(level).Skip(int.Parse(p[3])).Take(int.Parse(p[4])).ToList();
                return page.Count == 0 ? Fail(404)
                    : Ok(new { usernames = Brackets(page.Select(x => "\"" + x.Name + "\"")), scores = Brackets(page.Select(x => x.Times[level].ToString())) });
            }
            if (path == "levelsStauts")
            {
                if ((a = Find(Str(b, "id"))) == null) return Fail(404);
                List<int> levels = a.Times.Keys.OrderBy(l => l).ToList();
                return Ok(new { levels = Brackets(levels.Select(l => l.ToString())), scores = Brackets(levels.Select(l => a.Times[l].ToString())) });
            }
            if (path == "updateMylevels")   // {"levels":[..],"times":[..],"id":["<id>"]}
            {
                if ((a = Find(b.GetProperty("id")[0].GetString())) == null) return Fail(404);
                JsonElement levels = b.GetProperty("levels"), times = b.GetProperty("times");
                for (int i = 0; i < levels.GetArrayLength(); i++)
                    Best(a, int.Parse(levels[i].GetString()), int.Parse(times[i].GetString()));
                return Ok(new { status = 200 });
            }
            if (path == "getStore")
                return Ok(new { store = Store });
            if (path == "get_special_offer")
                return Ok(new { cost = 10000, discount = 50, final = 5000, coin = 20000 });
            if (path == "valid_giftcard")
                return Fail(404);   // no gift card was ever issued
            if (p[0] == "set_gold_diamond")   // set_gold_diamond/<coin>/<diamond>
            {
                if ((a = Find(Str(b, "id"))) == null) return Fail(404);
                a.Coins = int.Parse(p[1]);
                a.Diamonds = int.Parse(p[2]);
                lock (log) log.Add("set_gold_diamond " + a.Id + " " + a.Coins + " " + a.Diamonds);
                return Ok(new { status = 200 });
            }
            if (path == "set_character_bought")
            {
                if ((a = Find(Str(b, "id"))) == null) return Fail(404);
                a.Characters.Add(Str(b, "char_numbers"));
                return Ok(new { status = 200 });
            }
            if (p[0] == "shopping")   // shopping/<package id>
            {
                lock (log) log.Add("shopping " + Str(b, "id") + " " + p[1]);
                return Ok(new { status = 200 });
            }
            if (path == "get_time")
                return Ok(new { time = DateTime.UtcNow.ToString("o") });
            if (path == "validate_transaction")
                return Ok(new { status = false });   // never valid: the purchase check stays in force
            if (path == "V1/purchase_log")
            {
                lock (log) log.Add(Str(b, "log"));
                return Ok(new { status = 200 });
            }
            return Fail(404);
        }

        // Client reads "Duplicate" from 409, "Email" from 410 and "Username" (5 to 20 letters, RegisterManager error 4) from 411.
        (int, string) Register(string name, string email, string password)
        {
            int at = email.IndexOf('@');
            if (name.Length < 5 || name.Length > 20) return Fail(411);
            if (at < 1 || email.LastIndexOf('.') < at + 2 || email.EndsWith(".")) return Fail(410);
            if (accounts.Any(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase))) return Fail(409);
            if (accounts.Any(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase))) return Fail(410);
            var account = new Account { Id = accounts.Count + 1, Name = name, Email = email, Password = password };
            accounts.Add(account);
            return Ok(new { status = 201, id = account.Id });
        }

        // A window of count players around the asked one (the top ones when unranked), read through JSONObject; index is his row in it.
        (int, string) Around(List<Account> list, Account a, int count, Func<Account, int> value)
        {
            int r = a == null ? -1 : list.IndexOf(a);
            int start = Math.Max(0, Math.Min(r - count / 2, list.Count - count));
            List<Account> page = list.GetRange(start, Math.Min(count, list.Count - start));
            return Ok(new { scores = page.Select(value), username = page.Select(x => x.Name), rank = r < 0 ? -1 : r + 1, index = r < 0 ? -1 : r - start });
        }

        Account Find(string id) { return accounts.Find(x => x.Id.ToString() == id); }

        static void Best(Account a, int level, int time)
        {
            if (!a.Times.TryGetValue(level, out int old) || time < old) a.Times[level] = time;
        }

        List<Account> ByLevel(int level) { return accounts.Where(x => x.Times.ContainsKey(level)).OrderBy(x => x.Times[level]).ToList(); }

        // Overall score: 3599 (the game's "no time") minus the best time, summed over the levels played; higher is better.
        List<Account> Overall() { return accounts.Where(x => x.Times.Count > 0).OrderByDescending(Score).ToList(); }

        static int Score(Account a) { return a.Times.Values.Sum(t => Math.Max(0, 3599 - t)); }

        static int Rank(List<Account> list, Account a) { int i = list.IndexOf(a); return i < 0 ? -1 : i + 1; }

        // A JSON string holding a bracketed list, which Client strips with Substring(1, len-2) and splits on ','.
        static string Brackets(IEnumerable<string> items) { return "[" + string.Join(",", items) + "]"; }

        static string Str(JsonElement b, string key)
        {
            JsonElement v = b.GetProperty(key);
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
        }

        static (int, string) Ok(object o) { return (200, JsonSerializer.Serialize(o, Options)); }

        static (int, string) Fail(int code) { return (code, JsonSerializer.Serialize(new { message = Reason(code) })); }

        static string Reason(int code)
        {
            switch (code)
            {
                case 200: return "OK";
                case 401: return "UNAUTHORIZED";
                case 404: return "NOT FOUND";
                case 409: return "CONFLICT";
                case 410: return "GONE";
                case 411: return "LENGTH REQUIRED";
                default: return "BAD REQUEST";
            }
        }
    }
}
