// The stand-in's answers to PLManager's older "api/" requests (paths starting with "/api/").
//
// Same users, games, friends, scores and stock as the PLEngine routes in GameServerStub.cs, answered in the shapes
// PLManager and its data-object parsers read: HTTP 200 with the plain JSON object or array (no Status wrapper);
// a failure is HTTP 400 with an "ERROR" header ("Code-Message"), an unknown api route HTTP 404 with one.
// Requests after login name the user with "_username", "_password", "_isMember" (GetAuthPostParam/GetAuthURLParam);
// login itself sends "username", "password", "isMember".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Stubs
{
    public partial class GameServerStub
    {
        const string TypeSingle = "SINGLE";   // a practice game: kept only so that its score can be sent with its id
        Dictionary<string, Func<Req, object>> apiRoutes;

        Dictionary<string, Func<Req, object>> ApiRoutes()
        {
            return new Dictionary<string, Func<Req, object>>
            {
                ["auth/login"] = ApiLogin,
                ["auth/logout"] = r => { r.U.LoggedIn = false; return Obj(); },
                ["user/register"] = r => { r.F["username"] = r.Get("name"); Register(r); return Me(users[r.Get("username")], r); },
                ["user/find"] = r => { User u; if (!usersById.TryGetValue(r.Need("id"), out u)) throw new Fail(CodeUnknownUser, "User does not exist"); return Me(u, r); },
                ["user/stock"] = r => Obj("gems", (r.Vip ? new[] { "Coin", "Gem6", "Gem5", "Gem4", "Gem3", "Gem2", "Gem1" } : new[] { "Coin", "Gold" })
                                          .Select(g => (object)Obj("grade", g.Replace("Gem", ""), "type", r.Vip ? "Vip" : "User", "amount", r.U.Stock[g])).ToList()),
                ["user/play"] = r => { double t = r.Number("time"); Practice(r.U); r.U.PracticeSeconds += t; return Practice(r.U); },
                ["user/history"] = r => Obj("histories", Page(Enumerable.Reverse(r.U.Games).Select(id => games[id]).Where(g => g.Type == TypeQuick || g.Type == TypeGroup), r)
                                          .Select(g => (object)(g.Type == TypeQuick ? Obj("pvp", Pvp(g, r)) : Obj("tournament", GroupResult(g, r)))).ToList()),
                ["user/search"] = r => Ids(Search(r), "UserList", "UserID").Select(id => (object)Player(usersById[id], r)).ToList(),
                ["game/single/play"] = r => { Practice(r.U); r.U.PracticePlays++; Game g = NewGame(TypeSingle, "Practice", r.Vip, 1, 0); g.Members.Add(r.U.Id); return Obj("id", g.Id); },
                ["game/single/score"] = SingleScore,
                ["game/pvp/play"] = PvpPlay,
                ["game/pvp/accept"] = r => { QuickPlay(r); return Pvp(FindGame(r, TypeQuick), r); },   // the guest pays the stake there
                ["game/pvp/reject"] = PvpReject,
                ["game/pvp/incoming"] = r => Obj("games", Page(games.Values.Where(g => g.Type == TypeQuick && g.Members[1] == r.U.Id && g.Status != "COMPLETED" && g.Paid[r.U.Id] == 0)
                                          .OrderByDescending(g => g.Id), r).Select(g => (object)Pvp(g, r)).ToList()),
                ["game/pvp/findLeague"] = FindLeague,
                ["game/pvp/allLeague"] = r => Obj("leagues", new[] { new[] { "0", "World" } }.Concat(Countries).Select(c => (object)Obj("id", long.Parse(c[0]), "name", c[1])).ToList()),
                ["game/pvp/score"] = PvpScore,
                // PLManager's "tournament" is the group challenge of the PLEngine routes.
                ["game/tournament/findNew"] = r => Obj("games", Ids(GroupList(r), "games", "id").Select(id => games[long.Parse(id)])
                                          .Select(g => (object)Obj("game", GameInfo(g), "guests", g.Members.Select(id => (object)Part(g, id, r)).ToList())).ToList()),
                ["game/tournament/play"] = r => { GroupPlay(r); Game g = FindGame(r, TypeGroup); return GroupResult(g, r); },
                ["game/tournament/score"] = r => { GroupScore(r); return Obj("status", "OK"); },
                ["game/leaderboard/find"] = Leaderboard,
                ["friend/list"] = r => Ids(routes["friend/list"].Run(r), "UserList", "UserID").Select(id => (object)Player(usersById[id], r)).ToList(),
                // The older protocol follows at once: there is no approval step in PLManager.
                ["friend/follow"] = r => { r.F["userid"] = r.Get("id"); User o = OtherUser(r); if (r.U.Friends.Contains(o.Id)) throw new Fail(CodeFriend, "Already friends");
                                           MakeFriends(r.U, o); Notify(o, "FriendRequest", Display(r.U) + " is now your friend", r.U.Id, 0); return Player(o, r); },
                ["friend/unfollow"] = r => { r.F["userid"] = r.Get("id"); DeleteFriend(r); return Obj("id", long.Parse(r.Get("id"))); },
            };
        }

        void ServeApi(HttpListenerContext ctx, string path, Dictionary<string, string> fields)
        {
            if (apiRoutes == null) apiRoutes = ApiRoutes();   // requests are served one at a time
            string key = apiRoutes.Keys.FirstOrDefault(k => path.EndsWith("/" + k, StringComparison.OrdinalIgnoreCase));
            if (key == null) { Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("Unknown route"), "Unknown route " + path); return; }
            object answer;
            lock (gate)
            {
                foreach (string k in new[] { "username", "password", "isMember" })
                    if (fields.ContainsKey("_" + k)) fields[k] = fields["_" + k];
                var req = new Req { F = fields };
                req.Vip = string.Equals(req.Get("isMember"), "true", StringComparison.OrdinalIgnoreCase);
                try
                {
                    if (key != "user/register") req.U = Authenticate(req);
                    answer = apiRoutes[key](req);
                }
                catch (Fail f) { Send(ctx, 400, "text/plain", Encoding.UTF8.GetBytes(f.Message), f.Code + "-" + f.Message); return; }
            }
            SendJson(ctx, answer);
        }

        // The stored users or games that a PLEngine answer lists, by their id.
        static IEnumerable<string> Ids(Dictionary<string, object> answer, string list, string key)
        {
            return ((List<object>)answer[list]).Select(x => ((Dictionary<string, object>)x)[key].ToString()).ToList();
        }

        // ---------------------------------------------------------------- players
        // WIN / LOSE / DRAW once the game is over (no score counts as a loss), PENDING before.
        static string Result(Game g, string userId)
        {
            if (g.Status != "COMPLETED") return "PENDING";
            if (Standing(g, userId) != "1") return "LOSE";
            return g.Scores.Values.Count(v => v == g.Scores[userId]) > 1 ? "DRAW" : "WIN";
        }

        // No league is stored: the leagues are the sign-up countries, plus league 0 ("World") with everyone.
        static string LeagueOf(User u) { return string.IsNullOrEmpty(u.CountryId) ? "0" : u.CountryId; }
        List<User> League(string id) { return Ranked().Where(u => id == "0" || u.CountryId == id).ToList(); }

        // The player object PLPlayerDataHelper (and the player parts of the game parsers) read.
        Dictionary<string, object> Player(User u, Req r)
        {
            var done = u.Games.Select(id => games[id]).Where(g => g.Status == "COMPLETED").ToList();
            var results = done.Select(g => Result(g, u.Id)).ToList();
            var scores = games.Values.Where(g => g.Scores.ContainsKey(u.Id)).Select(g => g.Scores[u.Id]).ToList();   // practice games too
            string league = LeagueOf(u);
            return Obj("id", long.Parse(u.Id), "name", Display(u), "refId", u.Name, "email", u.Email ?? "",
                       "isFriend", r.U != null && r.U.Friends.Contains(u.Id),
                       "bestScore", scores.Count == 0 ? 0 : scores.Max(), "averageScore", scores.Count == 0 ? 0 : Math.Round(scores.Average(), 2),
                       // No level is stored: one level per five finished games, from 1 (the ranking tiers start at 1).
                       "level", Math.Min(100, 1 + done.Count / 5),
                       "winCount", results.Count(s => s == "WIN"), "loseCount", results.Count(s => s == "LOSE"), "gameCount", done.Count,
                       // No record is stored: the last five results, newest first (W, L, D).
                       "record", done.Count == 0 ? "-" : string.Concat(Enumerable.Reverse(results).Take(5).Select(s => s[0])),
                       "coinCount", u.Stock["Coin"], "gemCount", u.Stock[Currency(r.Vip)],   // the grade this side stakes
                       "roles", r.Vip ? "VIP" : "USER", "log", "",
                       "league", league == "0" ? "World" : Countries.First(c => c[0] == league)[1], "pos", League(league).IndexOf(u) + 1);
        }

        // The current user as PLManager stores it: the player plus the practice time of the day.
        Dictionary<string, object> Me(User u, Req r)
        {
            Dictionary<string, object> p = Practice(u), d = Player(u, r);
            d["remainingHours"] = int.Parse((string)p["RemainingHours"]); d["remainingMinutes"] = int.Parse((string)p["RemainingMinutes"]);
            d["playedTime"] = (int)u.PracticeSeconds; d["remainingPlayedTime"] = p["RemainingPlayTime"];
            return d;
        }

        Dictionary<string, object> ApiLogin(Req r)
        {
            r.U.LoggedIn = true;
            var d = Me(r.U, r);
            long id; Game g;   // "game" names the game just played: its result goes with the login
            if (long.TryParse(r.Get("game"), out id) && games.TryGetValue(id, out g) && g.Members.Contains(r.U.Id))
            {
                if (g.Type == TypeQuick) d["pvp"] = Pvp(g, r);
                else if (g.Type == TypeGroup) d["tournament"] = GroupResult(g, r);
            }
            return d;
        }

        // ---------------------------------------------------------------- games
        static Dictionary<string, object> GameInfo(Game g)
        {
            return Obj("id", g.Id, "name", g.Name, "type", g.Type, "status", g.Status == "COMPLETED" ? "COMPLETED" : "PENDING", "size", g.Size,
                       "current", g.Members.Count, "gemType", g.GemType, "gems", g.Stake, "date", g.Date.ToString("s", System.Globalization.CultureInfo.InvariantCulture));
        }

        Dictionary<string, object> Part(Game g, string userId, Req r)
        {
            double score;
            return Obj("player", Player(usersById[userId], r), "role", g.Members[0] == userId ? "HOST" : "GUEST", "status", Result(g, userId),
                       "score", g.Scores.TryGetValue(userId, out score) ? score : 0, "win", g.Won.ContainsKey(userId) ? g.Won[userId] : 0);
        }

        Dictionary<string, object> Pvp(Game g, Req r)
        {
            return Obj("id", g.Id, "game", GameInfo(g), "host", Part(g, g.Members[0], r), "guest", Part(g, g.Members[1], r));
        }

        Dictionary<string, object> GroupResult(Game g, Req r)
        {
            int pos;
            var me = Part(g, r.U.Id, r);
            me["pos"] = int.TryParse(Standing(g, r.U.Id), out pos) ? pos : 0;
            return Obj("game", GameInfo(g), "guest", g.Members.Select(id => (object)Part(g, id, r)).ToList(), "me", me);
        }

        Dictionary<string, object> SingleScore(Req r)
        {
            Game g = FindGame(r, TypeSingle);
            double score = r.Number("score");
            if (!g.Members.Contains(r.U.Id)) throw new Fail(CodeNoSuchGame, "Not your game");
            if (g.Status == "COMPLETED") throw new Fail(CodeBadGameState, "Score already submitted");
            g.Scores[r.U.Id] = score;
            g.Status = "COMPLETED";
            return Obj("status", "OK", "id", g.Id);
        }

        // A challenge of one chosen player; it waits in their incoming list until they accept or reject it.
        Dictionary<string, object> PvpPlay(Req r)
        {
            r.F["userid"] = r.Get("player");
            User o = OtherUser(r);
            int bet = r.Int("gems", -1);
            if (bet < 1) throw new Fail(CodeBadBet, "Bet must be at least 1");
            Spend(r.U, Currency(r.Vip), bet);
            Game g = NewGame(TypeQuick, "Quick Match", r.Vip, 2, bet);
            g.Status = "PENDING";
            Join(g, r.U, bet);
            Join(g, o, 0);
            return Pvp(g, r);
        }

        // The host's stake goes back and the challenge is dropped (it counts as no game for either player).
        Dictionary<string, object> PvpReject(Req r)
        {
            Game g = FindGame(r, TypeQuick);
            if (g.Members[1] != r.U.Id || g.Paid[r.U.Id] > 0 || g.Status == "COMPLETED") throw new Fail(CodeBadGameState, "No challenge to reject");
            User host = usersById[g.Members[0]];
            host.Stock[g.GemType] += g.Paid[host.Id];
            host.Games.Remove(g.Id); r.U.Games.Remove(g.Id); games.Remove(g.Id);
            Notify(host, "QuickMatch", Display(r.U) + " rejected your challenge", r.U.Id, 0);
            return Obj("id", g.Id);
        }

        // Settled when both have played (the guest after accepting).
        Dictionary<string, object> PvpScore(Req r)
        {
            Game g = FindGame(r, TypeQuick);
            double score = r.Number("score");
            if (!g.Members.Contains(r.U.Id)) throw new Fail(CodeNoSuchGame, "Not your game");
            if (g.Paid[r.U.Id] == 0) throw new Fail(CodeBadGameState, "Accept the challenge first");
            if (g.Status == "COMPLETED" || g.Scores.ContainsKey(r.U.Id)) throw new Fail(CodeBadGameState, "Score already submitted");
            g.Scores[r.U.Id] = score;
            r.U.Scores["qmatch"].Add(score);
            if (g.Scores.Count == g.Members.Count) Settle(g, "QuickMatch");
            var d = Pvp(g, r);
            d["status"] = "OK";
            return d;
        }

        // ---------------------------------------------------------------- ranks (rank order; "order"/"asc" are not applied)
        List<object> Positions(IEnumerable<User> ranked, Req r)
        {
            return ranked.Select((u, i) => { var d = Player(u, r); d["pos"] = i + 1; return d; }).Cast<object>().ToList();
        }

        object FindLeague(Req r)
        {
            int from = r.Int("fromLevel", 1), to = r.Int("toLevel", 100);
            var rows = Positions(League(r.Get("league") == "" ? "0" : r.Get("league")), r)
                       .Where(d => (int)((Dictionary<string, object>)d)["level"] >= from && (int)((Dictionary<string, object>)d)["level"] <= to);
            return Page(rows, r).ToList();
        }

        // DAILY / WEEKLY / MONTHLY: the league's players with a score in a game of that day, week (from Monday) or month.
        object Leaderboard(Req r)
        {
            DateTime now = DateTime.UtcNow, since = DateTime.MinValue;
            string type = r.Get("type").ToUpperInvariant();
            if (type == "DAILY") since = now.Date;
            else if (type == "WEEKLY") since = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
            else if (type == "MONTHLY") since = new DateTime(now.Year, now.Month, 1);
            var ranked = League(r.Get("league") == "" ? "0" : r.Get("league"))
                         .Where(u => since == DateTime.MinValue || games.Values.Any(g => g.Date >= since && g.Scores.ContainsKey(u.Id)));
            return Page(Positions(ranked, r), r).ToList();
        }
    }
}
