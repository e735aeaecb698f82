// Stand-in for the online game server that PLEngine calls (the real server can't be had): an in-memory HttpListener on 127.0.0.1.
//
// Point PLEngine's base URL at the prefix given to the constructor (for example "http://127.0.0.1:8642/").
// Each route is matched on the END of the request path ("<prefix>auth/login"); paths starting with "/api/" are
// PLManager's older protocol, answered only by the table in GameServerStub.Api.cs. GET routes read the query
// string; POST routes read the application/x-www-form-urlencoded body that a WWWForm sends (query fields are
// read too, so either works everywhere).
// Every JSON answer has "Status" = "Success" or "Fail" (what PLEngine.CheckStatus compares) and, on "Fail",
// "Code" and "ErrorMessage" (PLEngine shows Code + "-" + ErrorMessage). An unknown route gets HTTP 404 with
// an "ERROR" header, which PLEngine reads when www.error is set.
// All state lives in memory and is lost at Stop(); one lock guards it, and requests are served one at a time
// on a background thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace Stubs
{
    public partial class GameServerStub
    {
        // "Code" values sent with "Status" = "Fail".
        const int CodeMissingField = 100, CodeUnknownUser = 101, CodeWrongPassword = 102, CodeUserExists = 103,
                  CodeBadField = 104, CodeNotEnoughStock = 201, CodeNoSuchGame = 202, CodeBadBet = 203,
                  CodeNoOpponent = 204, CodeBadGameState = 205, CodeFriend = 301, CodeNoSuchNotification = 302;

        // Game rules of this stand-in (not taken from any real server).
        const int PracticeSecondsPerDay = 600;                 // practice needed per UTC day to be "qualified"
        const int QuickMinBet = 1, QuickMaxBet = 10, QuickBetInterval = 1;
        const int TournamentFee = 3;                           // paid per tournament play
        static readonly int[][] GroupTiers = { new[] { 3, 2 }, new[] { 5, 5 } };   // { room size, stake }
        static readonly string[] StockGrades = { "Coin", "Gem1", "Gem2", "Gem3", "Gem4", "Gem5", "Gem6", "Gold" };
        static readonly string[] RankedModes = { "qmatch", "grpchallenge", "tournament" };
        // History "type" values the client switches on: PVP = quick match, TOURNAMENT = group challenge,
        // BATTLEROYALE = tournament. Notification types: FriendRequest, QuickMatch, GroupChallenge, Tournament.
        const string TypeQuick = "PVP", TypeGroup = "TOURNAMENT", TypeTournament = "BATTLEROYALE";

        static readonly string[][] Countries = {
            new[] { "1", "Malaysia" }, new[] { "2", "Singapore" }, new[] { "3", "Indonesia" }, new[] { "4", "Thailand" },
            new[] { "5", "Philippines" }, new[] { "6", "China" }, new[] { "7", "Other" } };

        // A 1x1 transparent PNG, served for every profile picture and the advert's image.
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        sealed class User
        {
            public string Id, Name, Password, Nickname, Mobile, Email, BirthDate, CountryId;
            public bool LoggedIn;
            public Dictionary<string, int> Stock = new Dictionary<string, int>();
            public Dictionary<string, List<double>> Scores = new Dictionary<string, List<double>>();
            public HashSet<string> Friends = new HashSet<string>();
            public HashSet<string> RequestsFrom = new HashSet<string>();   // pending friend requests sent to this user
            public DateTime PracticeDay; public double PracticeSeconds; public int PracticePlays;
            public List<long> Games = new List<long>();                    // history, oldest first
            public List<Note> Notes = new List<Note>();
        }

        sealed class Game
        {
            public long Id; public string Type, Name, Status, GemType; public bool Vip;
            public int Size, Stake; public DateTime Date, End;
            public List<string> Members = new List<string>();
            public Dictionary<string, double> Scores = new Dictionary<string, double>();
            public Dictionary<string, int> Paid = new Dictionary<string, int>();
            public Dictionary<string, int> Won = new Dictionary<string, int>();
            public Dictionary<string, int> OpenEntries = new Dictionary<string, int>();  // tournament plays not yet scored
        }

        sealed class Note { public long Id; public string Type, Content, FromUserId; public long GameId; public DateTime Date; public bool Read; }

        sealed class Fail : Exception { public readonly int Code; public Fail(int code, string message) : base(message) { Code = code; } }

        sealed class Req
        {
            public Dictionary<string, string> F; public User U; public bool Vip;
            public string Get(string k) { string v; return F.TryGetValue(k, out v) ? v.Trim() : ""; }
            public string Need(string k) { string v = Get(k); if (v.Length == 0) throw new Fail(CodeMissingField, "Missing field: " + k); return v; }
            public int Int(string k, int def) { int v; return int.TryParse(Get(k), out v) ? v : def; }
            public double Number(string k)
            {
                double v;
                if (!double.TryParse(Need(k), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) || v < 0 || double.IsInfinity(v))
                    throw new Fail(CodeBadField, "Not a valid number: " + k);
                return v;
            }
        }

        sealed class Route { public bool Auth; public Func<Req, Dictionary<string, object>> Run; }

        readonly string prefix, publicBase;
        readonly object gate = new object();
        readonly Dictionary<string, User> users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase); // by login name
        readonly Dictionary<string, User> usersById = new Dictionary<string, User>();
        readonly Dictionary<long, Game> games = new Dictionary<long, Game>();
        readonly Dictionary<bool, Game> tournaments = new Dictionary<bool, Game>();
        readonly List<Dictionary<string, object>> news = new List<Dictionary<string, object>>();
        readonly Dictionary<string, Route> routes = new Dictionary<string, Route>();
        int nextUserId = 1001; long nextGameId = 5001, nextNoteId = 1;
        HttpListener listener; Thread worker;

        public GameServerStub(string prefix)
        {
            if (string.IsNullOrEmpty(prefix)) throw new ArgumentException("prefix, e.g. http://127.0.0.1:8642/");
            this.prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            publicBase = this.prefix.Replace("://+", "://127.0.0.1").Replace("://*", "://127.0.0.1");

            // Seeded at construction: a few news items, and ONE demo user ("demo" / "demo") so that a quick
            // match has an opponent before anyone else registers. Everything else comes from requests.
            DateTime now = DateTime.UtcNow;
            AddNews(now.AddDays(-1), now.AddDays(30), "Welcome", "The local stand-in server is running.");
            AddNews(now.AddDays(-1), now.AddDays(7), "Weekly tournament", "A new tournament starts every Monday (UTC).");
            AddNews(now.AddDays(-1), now.AddDays(7), "Group challenges", "Rooms of 3 and 5 players are always open.");
            CreateUser("demo", "demo", "Demo Player", "", "demo@example.invalid", "", "7");

            Map("auth/login", true, Login);
            Map("auth/logout", true, r => { r.U.LoggedIn = false; return Obj(); });
            Map("user/register", false, Register);
            Map("user/profile", true, r => Profile(r.U, r.Vip));
            Map("user/stock", true, r => StockData(r.U, r.Vip));
            Map("system/function", true, Buttons);
            Map("game/single/detail", true, r => Practice(r.U));
            Map("game/single/play", true, r => { Practice(r.U); r.U.PracticePlays++; return Practice(r.U); });
            Map("game/single/score", true, PracticeScore);
            Map("game/qmatch/detail", true, QuickDetail);
            Map("game/qmatch/findNew", true, QuickFindNew);
            Map("game/qmatch/play", true, QuickPlay);
            Map("game/qmatch/score", true, QuickScore);
            Map("game/grpchallenge/findNew", true, GroupList);
            Map("game/grpchallenge/play", true, GroupPlay);
            Map("game/grpchallenge/score", true, GroupScore);
            Map("game/grpchallenge/adjacent", true, Adjacent);
            Map("game/grpchallenge/rank", true, r => Obj("UserList", UserItems(Page(Ranked(), r))));
            Map("game/tournament/detail", true, r => TournamentDetail(r.U, r.Vip));
            Map("game/tournament/play", true, TournamentPlay);
            Map("game/tournament/score", true, TournamentScore);
            Map("misc/news/findNew", true, r => Obj("newss", news.Where(n => (DateTime)n["_start"] <= DateTime.UtcNow && DateTime.UtcNow <= (DateTime)n["_end"])
                                                                    .Select(n => (object)n.Where(kv => !kv.Key.StartsWith("_")).ToDictionary(kv => kv.Key, kv => kv.Value)).ToList()));
            Map("misc/notification/findNew", true, r => Obj("notifications", r.U.Notes.Where(n => !n.Read).OrderByDescending(n => n.Id)
                                                                    .Select(n => (object)Obj("notificationid", n.Id, "notificationtype", n.Type, "notification_date", Stamp(n.Date), "content", n.Content)).ToList()));
            Map("misc/notification/read", true, ReadNotification);
            Map("misc/country/list", false, r => Obj("countries", Page(Countries, r).Select(c => (object)Obj("id", c[0], "name", c[1])).ToList()));
            Map("user/history", true, r => Obj("games", Page(Enumerable.Reverse(r.U.Games).Select(id => games[id]), r).Select(g => (object)HistoryItem(g)).ToList()));
            Map("user/search", true, Search);
            Map("friend/list", true, r => Obj("UserList", UserItems(Page(r.U.Friends.Select(id => usersById[id]).OrderByDescending(RankPoints).ThenBy(u => u.Id, StringComparer.Ordinal), r))));
            Map("friend/add", true, AddFriend);
            Map("friend/delete", true, DeleteFriend);
            Map("friend/approve", true, ApproveFriend);
            Map("friend/reject", true, r => { User o = OtherUser(r); if (!r.U.RequestsFrom.Remove(o.Id)) throw new Fail(CodeFriend, "No friend request from that user"); return Obj("UserID", o.Id); });
        }

        public void Start()
        {
            var l = new HttpListener();
            lock (gate)
            {
                if (listener != null) return;
                l.Prefixes.Add(prefix);
                l.Start();                        // throws if the port is taken; nothing is kept then
                listener = l;
                worker = new Thread(() => Loop(l)) { IsBackground = true, Name = "GameServerStub" };
                worker.Start();
            }
        }

        public void Stop()
        {
            HttpListener l; Thread t;
            lock (gate) { l = listener; t = worker; listener = null; worker = null; }
            if (l == null) return;
            try { l.Stop(); l.Close(); } catch (Exception) { }
            if (t != null && t != Thread.CurrentThread) t.Join(2000);
        }

        // ---------------------------------------------------------------- HTTP plumbing
        void Loop(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); } catch (Exception) { return; }   // Stop() ends GetContext
                try { Serve(ctx); }
                catch (Exception e) { try { Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message), e.Message); } catch (Exception) { } }
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            if (path.Contains("/user/picture/") || path.EndsWith("/ads/banner.png")) { Send(ctx, 200, "image/png", BlankPng, null); return; }
            // The ad service (adsMAPI.aspx): one house advert, its image served here, its link this server's address.
            if (path.EndsWith("/adsMAPI.aspx")) { SendJson(ctx, Obj("imageURL", publicBase + "ads/banner.png", "navigateURL", publicBase)); return; }

            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            ParseForm(ctx.Request.Url.Query.TrimStart('?'), fields);
            if (ctx.Request.HasEntityBody)
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    ParseForm(reader.ReadToEnd(), fields);   // form fields win over query fields
            if (path.StartsWith("/api/")) { ServeApi(ctx, path, fields); return; }   // PLManager's requests: GameServerStub.Api.cs

            string key = routes.Keys.FirstOrDefault(k => path.EndsWith("/" + k, StringComparison.OrdinalIgnoreCase) || path.Equals(k, StringComparison.OrdinalIgnoreCase));
            if (key == null) { Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("Unknown route"), "Unknown route " + path); return; }

            Dictionary<string, object> answer;
            lock (gate)
            {
                var req = new Req { F = fields };
                req.Vip = string.Equals(req.Get("isMember"), "true", StringComparison.OrdinalIgnoreCase);
                try
                {
                    if (routes[key].Auth) req.U = Authenticate(req);
                    answer = routes[key].Run(req);
                    answer["Status"] = "Success";
                    answer["Code"] = 0;
                    answer["ErrorMessage"] = "";
                }
                catch (Fail f) { answer = Obj("Status", "Fail", "Code", f.Code, "ErrorMessage", f.Message); }
            }
            SendJson(ctx, answer);
        }

        static void ParseForm(string text, Dictionary<string, string> into)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                into[k] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
        }

        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        static void SendJson(HttpListenerContext ctx, object answer)
        {
            Send(ctx, 200, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes<object>(answer, JsonOptions), null);
        }

        static void Send(HttpListenerContext ctx, int status, string type, byte[] body, string errorHeader)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            if (errorHeader != null) ctx.Response.Headers["ERROR"] = errorHeader;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.OutputStream.Close();
        }

        void Map(string route, bool auth, Func<Req, Dictionary<string, object>> run) { routes[route] = new Route { Auth = auth, Run = run }; }

        static Dictionary<string, object> Obj(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
            return d;
        }

        static IEnumerable<T> Page<T>(IEnumerable<T> items, Req r)
        {
            int page = Math.Max(1, r.Int("page", 1)), length = r.Int("length", 20);
            if (length < 1) length = 20;
            return items.Skip((page - 1) * length).Take(length).ToList();
        }

        static string Stamp(DateTime t) { return t.ToString("yyyy-MM-dd, HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); }

        // ---------------------------------------------------------------- users, stock, ranks
        User Authenticate(Req r)
        {
            User u;
            if (!users.TryGetValue(r.Need("username"), out u)) throw new Fail(CodeUnknownUser, "User does not exist");
            if (u.Password != r.Get("password")) throw new Fail(CodeWrongPassword, "Wrong password");
            return u;
        }

        User CreateUser(string name, string password, string nickname, string mobile, string email, string birthDate, string country)
        {
            var u = new User { Id = (nextUserId++).ToString(), Name = name, Password = password, Nickname = nickname, Mobile = mobile, Email = email, BirthDate = birthDate, CountryId = country };
            foreach (string g in StockGrades) u.Stock[g] = 0;
            u.Stock["Coin"] = 100; u.Stock["Gem1"] = 20; u.Stock["Gold"] = 5;   // starting stock
            foreach (string m in RankedModes.Concat(new[] { "practice" })) u.Scores[m] = new List<double>();
            users[name] = u; usersById[u.Id] = u;
            return u;
        }

        static string Currency(bool vip) { return vip ? "Gem1" : "Coin"; }

        static void Spend(User u, string grade, int amount)
        {
            if (u.Stock[grade] < amount) throw new Fail(CodeNotEnoughStock, "Not enough " + grade + ": have " + u.Stock[grade] + ", need " + amount);
            u.Stock[grade] -= amount;
        }

        static long RankPoints(User u) { return (long)Math.Round(RankedModes.Sum(m => u.Scores[m].Count == 0 ? 0 : u.Scores[m].Max())); }
        List<User> Ranked() { return usersById.Values.OrderByDescending(RankPoints).ThenBy(u => u.Id, StringComparer.Ordinal).ToList(); }
        int RankOf(User u) { return Ranked().IndexOf(u) + 1; }
        string Display(User u) { return string.IsNullOrEmpty(u.Nickname) ? u.Name : u.Nickname; }
        string PicUrl(User u) { return publicBase + "user/picture/" + u.Id + ".png"; }

        Dictionary<string, object> UserItem(User u)
        {
            return Obj("UserID", u.Id, "UserName", Display(u), "ProfilePic", PicUrl(u), "Rank", RankOf(u), "RankPoints", RankPoints(u));
        }
        List<object> UserItems(IEnumerable<User> list) { return list.Select(u => (object)UserItem(u)).ToList(); }

        Dictionary<string, object> StockData(User u, bool vip)
        {
            var d = Obj();
            var grades = vip ? StockGrades.Where(g => g != "Gold") : new[] { "Coin", "Gold" };
            foreach (string g in grades) d[g] = u.Stock[g];
            d["gems"] = grades.Select(g => (object)Obj("grade", g, "type", vip ? "Vip" : "User", "amount", u.Stock[g])).ToList();
            return d;
        }

        Dictionary<string, object> Profile(User u, bool vip)
        {
            var d = StockData(u, vip);
            Game t = Tournament(vip);
            d["FullName"] = Display(u); d["Usercode"] = u.Id; d["Rank"] = RankOf(u); d["RankPoints"] = RankPoints(u);
            d["ProfilePicUrl"] = PicUrl(u); d["TournamentRank"] = t.Scores.ContainsKey(u.Id) ? Standing(t, u.Id) : "-";
            // Same player also in the lower-case shape that PLPlayerDataHelper reads.
            var ranked = RankedModes.SelectMany(m => u.Scores[m]).ToList();
            var done = u.Games.Select(id => games[id]).Where(g => g.Status == "COMPLETED" && g.Scores.ContainsKey(u.Id)).ToList();
            int wins = done.Count(g => Standing(g, u.Id) == "1");
            Dictionary<string, object> p = Practice(u);
            foreach (var kv in Obj("id", long.Parse(u.Id), "name", Display(u), "email", u.Email ?? "", "refId", u.Name, "isFriend", false,
                                   "bestScore", ranked.Count == 0 ? 0 : ranked.Max(), "averageScore", ranked.Count == 0 ? 0 : Math.Round(ranked.Average(), 2),
                                   "level", (int)Math.Min(100, RankPoints(u) / 100), "winCount", wins, "loseCount", done.Count - wins, "gameCount", done.Count,
                                   "coinCount", u.Stock["Coin"], "gemCount", u.Stock["Gem1"], "roles", vip ? "VIP" : "USER", "log", "",
                                   "remainingHours", int.Parse((string)p["RemainingHours"]), "remainingMinutes", int.Parse((string)p["RemainingMinutes"]),
                                   "playedTime", (int)u.PracticeSeconds, "remainingPlayedTime", p["RemainingPlayTime"]))
                d[kv.Key] = kv.Value;
            return d;
        }

        Dictionary<string, object> Login(Req r) { r.U.LoggedIn = true; return Profile(r.U, r.Vip); }

        Dictionary<string, object> Register(Req r)
        {
            string name = r.Need("username"), password = r.Need("password"), email = r.Get("email"), country = r.Get("countryID");
            if (users.ContainsKey(name)) throw new Fail(CodeUserExists, "Username already taken");
            if (email.Length > 0 && !email.Contains("@")) throw new Fail(CodeBadField, "Invalid email");
            if (country.Length > 0 && !Countries.Any(c => c[0] == country)) throw new Fail(CodeBadField, "Unknown country");
            User u = CreateUser(name, password, r.Get("nickname"), r.Get("mobile"), email, r.Get("birthDate"), country);
            return Obj("Usercode", u.Id);
        }

        Dictionary<string, object> Buttons(Req r)
        {
            Func<bool, string> on = b => b ? "1" : "0";   // the client disables a button on "0"
            return Obj("Play", "1", "PlayPractice", "1", "PlayQuickMatch", on(usersById.Count > 1), "PlayGrpChallenge", "1",
                       "PlayTournament", on(Tournament(r.Vip).Status == "Open"), "CtrlCenter", "1", "News", on(news.Count > 0),
                       "Notification", "1", "History", "1", "Friend", "1", "RankPage", "1");
        }

        // ---------------------------------------------------------------- practice
        Dictionary<string, object> Practice(User u)
        {
            DateTime now = DateTime.UtcNow;
            if (u.PracticeDay != now.Date) { u.PracticeDay = now.Date; u.PracticeSeconds = 0; u.PracticePlays = 0; }
            TimeSpan toReset = now.Date.AddDays(1) - now;
            return Obj("RemainingHours", toReset.Hours.ToString("00"), "RemainingMinutes", toReset.Minutes.ToString("00"),
                       "RemainingPlayTime", (int)Math.Max(0, PracticeSecondsPerDay - u.PracticeSeconds), "PlaysToday", u.PracticePlays);
        }

        Dictionary<string, object> PracticeScore(Req r)
        {
            double seconds = r.Number("totaltime");
            Practice(r.U);
            r.U.PracticeSeconds += seconds;
            r.U.Scores["practice"].Add(seconds);
            return Practice(r.U);
        }

        // ---------------------------------------------------------------- games shared
        Game NewGame(string type, string name, bool vip, int size, int stake)
        {
            var g = new Game { Id = nextGameId++, Type = type, Name = name, Vip = vip, Size = size, Stake = stake, GemType = Currency(vip), Date = DateTime.UtcNow, Status = "OPEN" };
            games[g.Id] = g;
            return g;
        }

        Game FindGame(Req r, string type)
        {
            long id; Game g;
            if (!long.TryParse(r.Need("game"), out id) || !games.TryGetValue(id, out g) || g.Type != type) throw new Fail(CodeNoSuchGame, "No such game");
            return g;
        }

        static void Join(Game g, User u, int paid)
        {
            if (!g.Members.Contains(u.Id)) g.Members.Add(u.Id);
            if (!u.Games.Contains(g.Id)) u.Games.Add(g.Id);
            g.Paid[u.Id] = (g.Paid.ContainsKey(u.Id) ? g.Paid[u.Id] : 0) + paid;
        }

        // Position by score, highest first; equal scores share a place; "-" for no score yet.
        static string Standing(Game g, string userId)
        {
            double s;
            if (!g.Scores.TryGetValue(userId, out s)) return "-";
            return (1 + g.Scores.Values.Count(v => v > s)).ToString();
        }

        // Ends a game: the pot (everything paid in) is split among the best scores; each member is notified.
        void Settle(Game g, string noteType)
        {
            g.Status = "COMPLETED";
            int pot = g.Paid.Values.Sum();
            var winners = g.Scores.Count == 0 ? new List<string>() : g.Scores.Where(kv => kv.Value == g.Scores.Values.Max()).Select(kv => kv.Key).ToList();
            foreach (string id in g.Members) g.Won[id] = 0;
            for (int i = 0; i < winners.Count; i++)
            {
                int share = pot / winners.Count + (i < pot % winners.Count ? 1 : 0);
                g.Won[winners[i]] = share;
                usersById[winners[i]].Stock[g.GemType] += share;
            }
            foreach (string id in g.Members)
                Notify(usersById[id], noteType, g.Name + " finished: place " + Standing(g, id) + ", won " + g.Won[id] + " " + g.GemType, null, g.Id);
        }

        void Notify(User to, string type, string content, string fromUserId, long gameId)
        {
            to.Notes.Add(new Note { Id = nextNoteId++, Type = type, Content = content, FromUserId = fromUserId, GameId = gameId, Date = DateTime.UtcNow });
        }

        Dictionary<string, object> RoomItem(Game g)
        {
            return Obj("id", g.Id, "name", g.Name, "type", g.Type, "status", g.Status, "size", g.Size, "current", g.Members.Count,
                       "gemType", g.GemType, "gems", g.Stake, "date", Stamp(g.Date),
                       "players", g.Members.Select(id => (object)UserItem(usersById[id])).ToList());
        }

        Dictionary<string, object> HistoryItem(Game g)
        {
            var d = RoomItem(g);
            d["TournamentTier"] = g.Type == TypeTournament ? (g.Vip ? "VIP" : "USER") : "";
            d["players"] = g.Members.Select(id =>
            {
                var p = UserItem(usersById[id]);
                p["Standing"] = Standing(g, id);
                p["Score"] = g.Scores.ContainsKey(id) ? g.Scores[id].ToString(System.Globalization.CultureInfo.InvariantCulture) : "-";
                p["WinAmount"] = g.Won.ContainsKey(id) ? g.Won[id] : 0;
                return (object)p;
            }).ToList();
            return d;
        }

        // ---------------------------------------------------------------- quick match
        Game PendingQuick(User u) { return u.Games.Select(id => games[id]).LastOrDefault(g => g.Type == TypeQuick && g.Members[0] == u.Id && g.Status != "COMPLETED"); }

        Dictionary<string, object> QuickDetail(Req r)
        {
            var d = Obj("MinBet", QuickMinBet, "MaxBet", QuickMaxBet, "BetInterval", QuickBetInterval, "Balance", r.U.Stock[Currency(r.Vip)], "GemType", Currency(r.Vip));
            Game g = PendingQuick(r.U);
            if (g != null)
            {
                User o = usersById[g.Members[1]];
                d["GameID"] = g.Id; d["UserName"] = Display(o); d["ProfilePic"] = PicUrl(o); d["Rank"] = RankOf(o);
            }
            return d;
        }

        // The client calls findNew (with the bet) to start a quick match: the bet is taken here.
        Dictionary<string, object> QuickFindNew(Req r)
        {
            int bet = r.Int("gem", -1);
            if (bet < QuickMinBet || bet > QuickMaxBet || (bet - QuickMinBet) % QuickBetInterval != 0)
                throw new Fail(CodeBadBet, "Bet must be " + QuickMinBet + "-" + QuickMaxBet + " in steps of " + QuickBetInterval);
            if (PendingQuick(r.U) != null) throw new Fail(CodeBadGameState, "Finish your current quick match first");
            long mine = RankPoints(r.U);
            User o = usersById.Values.Where(u => u != r.U).OrderBy(u => Math.Abs(RankPoints(u) - mine)).ThenBy(u => u.Id, StringComparer.Ordinal).FirstOrDefault();
            if (o == null) throw new Fail(CodeNoOpponent, "No opponent available");
            Spend(r.U, Currency(r.Vip), bet);
            Game g = NewGame(TypeQuick, "Quick Match", r.Vip, 2, bet);
            g.Status = "PENDING";
            Join(g, r.U, bet);
            Join(g, o, 0);
            return QuickDetail(r);
        }

        Dictionary<string, object> QuickPlay(Req r)
        {
            Game g = FindGame(r, TypeQuick);
            if (!g.Members.Contains(r.U.Id)) throw new Fail(CodeNoSuchGame, "Not your game");
            if (g.Status == "COMPLETED" || g.Scores.ContainsKey(r.U.Id)) throw new Fail(CodeBadGameState, "Game already played");
            if (!g.Paid.ContainsKey(r.U.Id) || g.Paid[r.U.Id] == 0) { Spend(r.U, g.GemType, g.Stake); g.Paid[r.U.Id] = g.Stake; }  // the opponent accepting
            return HistoryItem(g);
        }

        // Settled when both scores are in. An opponent who never played this game (never paid its stake) is
        // not online here: their best quick-match score so far stands in for them, so the host's game ends at once.
        Dictionary<string, object> QuickScore(Req r)
        {
            Game g = FindGame(r, TypeQuick);
            double score = r.Number("score");
            if (!g.Members.Contains(r.U.Id)) throw new Fail(CodeNoSuchGame, "Not your game");
            if (g.Status == "COMPLETED" || g.Scores.ContainsKey(r.U.Id)) throw new Fail(CodeBadGameState, "Score already submitted");
            g.Scores[r.U.Id] = score;
            r.U.Scores["qmatch"].Add(score);
            User o = usersById[g.Members.First(id => id != r.U.Id)];
            if (!g.Scores.ContainsKey(o.Id))
            {
                if (g.Paid[o.Id] > 0) return HistoryItem(g);   // they are playing it too: wait for their score
                g.Scores[o.Id] = o.Scores["qmatch"].Count == 0 ? 0 : o.Scores["qmatch"].Max();
            }
            Settle(g, "QuickMatch");
            return HistoryItem(g);
        }

        // ---------------------------------------------------------------- group challenge
        Dictionary<string, object> GroupList(Req r)
        {
            foreach (int[] tier in GroupTiers)
                if (!games.Values.Any(g => g.Type == TypeGroup && g.Vip == r.Vip && g.Size == tier[0] && g.Stake == tier[1] && g.Status == "OPEN"))
                    NewGame(TypeGroup, "Group of " + tier[0], r.Vip, tier[0], tier[1]);
            var list = games.Values.Where(g => g.Type == TypeGroup && g.Vip == r.Vip && (g.Status == "OPEN" || (g.Members.Contains(r.U.Id) && g.Status != "COMPLETED")))
                                   .OrderBy(g => g.Id);
            return Obj("games", Page(list, r).Select(g => (object)RoomItem(g)).ToList());
        }

        Dictionary<string, object> GroupPlay(Req r)
        {
            Game g = FindGame(r, TypeGroup);
            if (g.Members.Contains(r.U.Id)) throw new Fail(CodeBadGameState, "Already in this room");
            if (g.Status != "OPEN") throw new Fail(CodeBadGameState, "Room is full");
            Spend(r.U, g.GemType, g.Stake);
            Join(g, r.U, g.Stake);
            if (g.Members.Count >= g.Size) g.Status = "PENDING";
            return RoomItem(g);
        }

        Dictionary<string, object> GroupScore(Req r)
        {
            Game g = FindGame(r, TypeGroup);
            double score = r.Number("score");
            if (!g.Members.Contains(r.U.Id)) throw new Fail(CodeNoSuchGame, "Not in this room");
            if (g.Scores.ContainsKey(r.U.Id)) throw new Fail(CodeBadGameState, "Score already submitted");
            g.Scores[r.U.Id] = score;
            r.U.Scores["grpchallenge"].Add(score);
            if (g.Members.Count >= g.Size && g.Scores.Count >= g.Size) Settle(g, "GroupChallenge");
            return HistoryItem(g);
        }

        // ---------------------------------------------------------------- tournament (one per week, per VIP/user side)
        Game Tournament(bool vip)
        {
            Game t;
            DateTime now = DateTime.UtcNow;
            if (tournaments.TryGetValue(vip, out t) && now < t.End) return t;
            if (t != null) Settle(t, "Tournament");
            DateTime monday = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
            t = NewGame(TypeTournament, "Weekly Tournament " + monday.ToString("yyyy-MM-dd"), vip, 0, TournamentFee);
            t.Status = "Open"; t.Date = monday; t.End = monday.AddDays(7);
            tournaments[vip] = t;
            return t;
        }

        Dictionary<string, object> TournamentDetail(User u, bool vip)
        {
            Game t = Tournament(vip);
            return Obj("TournamentStatus", t.Status, "Period", (int)Math.Ceiling((t.End - DateTime.UtcNow).TotalDays),
                       "PlayerRank", Standing(t, u.Id), "GemType", t.GemType, "GemAmount", t.Stake,
                       "PrizePoolType", t.GemType, "PrizePoolAmount", t.Paid.Values.Sum(), "Players", t.Members.Count,
                       "OpenEntries", t.OpenEntries.ContainsKey(u.Id) ? t.OpenEntries[u.Id] : 0);
        }

        Dictionary<string, object> TournamentPlay(Req r)
        {
            Game t = Tournament(r.Vip);
            Spend(r.U, t.GemType, t.Stake);
            Join(t, r.U, t.Stake);
            t.Size = t.Members.Count;
            t.OpenEntries[r.U.Id] = (t.OpenEntries.ContainsKey(r.U.Id) ? t.OpenEntries[r.U.Id] : 0) + 1;
            return TournamentDetail(r.U, r.Vip);
        }

        Dictionary<string, object> TournamentScore(Req r)
        {
            Game t = Tournament(r.Vip);
            double score = r.Number("score");
            if (!t.OpenEntries.ContainsKey(r.U.Id) || t.OpenEntries[r.U.Id] <= 0) throw new Fail(CodeBadGameState, "Play the tournament before submitting a score");
            t.OpenEntries[r.U.Id]--;
            t.Scores[r.U.Id] = t.Scores.ContainsKey(r.U.Id) ? Math.Max(t.Scores[r.U.Id], score) : score;   // best score counts
            r.U.Scores["tournament"].Add(score);
            return TournamentDetail(r.U, r.Vip);
        }

        // ---------------------------------------------------------------- ranks, friends, search, notifications
        Dictionary<string, object> Adjacent(Req r)
        {
            List<User> ranked = Ranked();
            int length = Math.Max(1, r.Int("length", 5)), me = ranked.IndexOf(r.U);
            int start = Math.Max(0, Math.Min(me - length / 2, ranked.Count - length));
            return Obj("UserList", UserItems(ranked.Skip(start).Take(length)));
        }

        Dictionary<string, object> Search(Req r)
        {
            string k = r.Get("keyword");
            var found = usersById.Values.Where(u => u != r.U && (k.Length == 0 || u.Name.IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0
                                                                  || Display(u).IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0))
                                        .OrderBy(u => u.Id, StringComparer.Ordinal);
            return Obj("UserList", Page(found, r).Select(u => { var d = UserItem(u); d["IsFriend"] = r.U.Friends.Contains(u.Id); return (object)d; }).ToList());
        }

        User OtherUser(Req r)
        {
            User o;
            if (!usersById.TryGetValue(r.Need("userid"), out o)) throw new Fail(CodeUnknownUser, "User does not exist");
            if (o == r.U) throw new Fail(CodeFriend, "That is you");
            return o;
        }

        static void MakeFriends(User a, User b) { a.Friends.Add(b.Id); b.Friends.Add(a.Id); a.RequestsFrom.Remove(b.Id); b.RequestsFrom.Remove(a.Id); }

        Dictionary<string, object> AddFriend(Req r)
        {
            User o = OtherUser(r);
            if (r.U.Friends.Contains(o.Id)) throw new Fail(CodeFriend, "Already friends");
            if (o.RequestsFrom.Contains(r.U.Id)) throw new Fail(CodeFriend, "Friend request already sent");
            if (r.U.RequestsFrom.Contains(o.Id)) MakeFriends(r.U, o);   // they had asked first: accepted
            else { o.RequestsFrom.Add(r.U.Id); Notify(o, "FriendRequest", Display(r.U) + " wants to be your friend", r.U.Id, 0); }
            return Obj("UserID", o.Id, "Friend", r.U.Friends.Contains(o.Id));
        }

        Dictionary<string, object> DeleteFriend(Req r)
        {
            User o = OtherUser(r);
            bool removed = r.U.Friends.Remove(o.Id) | o.Friends.Remove(r.U.Id) | o.RequestsFrom.Remove(r.U.Id);
            if (!removed) throw new Fail(CodeFriend, "Not a friend");
            return Obj("UserID", o.Id);
        }

        Dictionary<string, object> ApproveFriend(Req r)
        {
            User o = OtherUser(r);
            if (!r.U.RequestsFrom.Contains(o.Id)) throw new Fail(CodeFriend, "No friend request from that user");
            MakeFriends(r.U, o);
            Notify(o, "FriendRequest", Display(r.U) + " accepted your friend request", r.U.Id, 0);
            return Obj("UserID", o.Id);
        }

        Dictionary<string, object> ReadNotification(Req r)
        {
            long id;
            Note n = long.TryParse(r.Need("notificationid"), out id) ? r.U.Notes.FirstOrDefault(x => x.Id == id) : null;
            if (n == null) throw new Fail(CodeNoSuchNotification, "No such notification");
            n.Read = true;
            var d = Obj("notificationid", n.Id, "notificationtype", n.Type, "content", n.Content);
            if (n.FromUserId != null) d["UserList"] = UserItems(new[] { usersById[n.FromUserId] });
            if (n.GameId != 0) d["games"] = new List<object> { HistoryItem(games[n.GameId]) };
            return d;
        }

        void AddNews(DateTime start, DateTime end, string title, string content)
        {
            news.Add(Obj("_start", start, "_end", end, "effectiveStartAt", Stamp(start), "effectiveEndAt", Stamp(end), "title", title, "content", content));
        }
    }
}
