/*
 * Converts nested IDictionary and IList values into PLGameData. ParseGameData reads one entry, and
 * ParseGameDataArray repeats the same steps for each list element. An entry may hold a game
 * dictionary plus host and guest participant entries, each wrapping a profile under player. When
 * neither host nor guest is present, the entry itself is read as a flat profile and stored in
 * guest. Most values pass through ToString and then Parse, so a missing required key throws
 * NullReferenceException and bad text throws FormatException or OverflowException, ending the
 * whole parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PLGameDataObject
{
    static class PLGameDataHelper
    {

        /// <summary>
        /// Starts from a PLGameData whose game, host and guest already exist, so each absent key
        /// group leaves that part at its defaults.
        /// </summary>
        public static PLGameData ParseGameData(IDictionary d)
        {
            PLGameData gameData = new PLGameData();

            if (d.Contains("game"))
            {
                // Throws InvalidCastException if game is not a dictionary.
                IDictionary gameDict = (IDictionary)d["game"];

                PLGameData.Game g = gameData.game;

                // Unlike the challenge game, no name key is read; the other seven keys are
                // required.
                g.type = gameDict["type"].ToString();
                g.status = gameDict["status"].ToString();
                g.size = Int32.Parse(gameDict["size"].ToString());
                g.current = Int32.Parse(gameDict["current"].ToString());
                g.gemType = gameDict["gemType"].ToString();
                g.gems = Int32.Parse(gameDict["gems"].ToString());
                g.id = Int64.Parse(gameDict["id"].ToString());
            }

            if (d.Contains("host"))
            {
                IDictionary hostDict = (IDictionary)d["host"];
                // The participant entry holds role, status, score and win; the nested player
                // dictionary holds the profile.
                IDictionary hostInfo = (IDictionary)hostDict["player"];

                PLGameData.Player h = gameData.host;

                h.email = hostInfo["email"].ToString();
                // Unboxing cast: isFriend must be a boxed bool, and text throws
                // InvalidCastException.
                h.isFriend = (bool)hostInfo["isFriend"];
                // Double.Parse follows the current culture, so the decimal separator it accepts
                // depends on device settings.
                h.bestScore = Double.Parse(hostInfo["bestScore"].ToString());
                h.averageScore = Double.Parse(hostInfo["averageScore"].ToString());

                // pos, previousPos and level are optional and stay 0 when absent.
                if (hostInfo.Contains("pos"))
                {
                    h.pos = Int32.Parse(hostInfo["pos"].ToString());
                }

                if (hostInfo.Contains("previousPos"))
                {
                    h.previousPos = Int32.Parse(hostInfo["previousPos"].ToString());
                }

                if (hostInfo.Contains("level"))
                {
                    h.level = Int32.Parse(hostInfo["level"].ToString());
                }

                // Bands are tested in rising order and the first bound the level is below wins:
                // level 45 passes < 10, < 20 and < 40, then becomes professional. No level key
                // means 0, so beginner; only exactly 100 gives legend, and a level above 100
                // leaves ranking null.
                if (h.level < 10)
                {
                    h.ranking = "beginner";
                }
                else if (h.level < 20)
                {
                    h.ranking = "intermediate";
                }
                else if (h.level < 40)
                {
                    h.ranking = "advanced";
                }
                else if (h.level < 60)
                {
                    h.ranking = "professional";
                }
                else if (h.level < 80)
                {
                    h.ranking = "world class";
                }
                else if (h.level < 100)
                {
                    h.ranking = "superstar";
                }
                else if (h.level == 100)
                {
                    h.ranking = "legend";
                }

                // Required here; a missing counter throws.
                h.winCount = Int32.Parse(hostInfo["winCount"].ToString());
                h.loseCount = Int32.Parse(hostInfo["loseCount"].ToString());
                h.gameCount = Int32.Parse(hostInfo["gameCount"].ToString());
                h.coinCount = Int32.Parse(hostInfo["coinCount"].ToString());
                h.gemCount = Int32.Parse(hostInfo["gemCount"].ToString());

                // record is the only optional text field and stays null when absent.
                if (hostInfo.Contains("record"))
                {
                    h.record = hostInfo["record"].ToString();
                }

                h.roles = hostInfo["roles"].ToString();
                h.log = hostInfo["log"].ToString();
                h.id = Int64.Parse(hostInfo["id"].ToString());
                h.refId = hostInfo["refId"].ToString();
                h.name = hostInfo["name"].ToString();

                // Read from the outer participant entry, not the profile.
                h.role = hostDict["role"].ToString();
                h.status = hostDict["status"].ToString();
                h.score = Double.Parse(hostDict["score"].ToString());
                h.win = Int32.Parse(hostDict["win"].ToString());

            }

            // Same steps as the host block, written into gameData.guest.
            if (d.Contains("guest"))
            {
                IDictionary guestDict = (IDictionary)d["guest"];
                IDictionary guestInfo = (IDictionary)guestDict["player"];

                // Named g like the game variable in the block above; each is scoped to its own
                // block.
                PLGameData.Player g = gameData.guest;

                g.email = guestInfo["email"].ToString();
                g.isFriend = (bool)guestInfo["isFriend"];
                g.bestScore = Double.Parse(guestInfo["bestScore"].ToString());
                g.averageScore = Double.Parse(guestInfo["averageScore"].ToString());

                if (guestInfo.Contains("pos"))
                {
                    g.pos = Int32.Parse(guestInfo["pos"].ToString());
                }

                if (guestInfo.Contains("previousPos"))
                {
                    g.previousPos = Int32.Parse(guestInfo["previousPos"].ToString());
                }

                if (guestInfo.Contains("level"))
                {
                    // A missing level leaves 0, which the bands below turn into beginner.
                    g.level = Int32.Parse(guestInfo["level"].ToString());
                }

                // Same bands as for the host: level 60 fails < 60 and becomes world class.
                if (g.level < 10)
                {
                    g.ranking = "beginner";
                }
                else if (g.level < 20)
                {
                    g.ranking = "intermediate";
                }
                else if (g.level < 40)
                {
                    g.ranking = "advanced";
                }
                else if (g.level < 60)
                {
                    g.ranking = "professional";
                }
                else if (g.level < 80)
                {
                    g.ranking = "world class";
                }
                else if (g.level < 100)
                {
                    g.ranking = "superstar";
                }
                else if (g.level == 100)
                {
                    g.ranking = "legend";
                }

                // Required, as for the host.
                g.winCount = Int32.Parse(guestInfo["winCount"].ToString());
                g.loseCount = Int32.Parse(guestInfo["loseCount"].ToString());
                g.gameCount = Int32.Parse(guestInfo["gameCount"].ToString());
                g.coinCount = Int32.Parse(guestInfo["coinCount"].ToString());
                g.gemCount = Int32.Parse(guestInfo["gemCount"].ToString());

                if (guestInfo.Contains("record"))
                {
                    g.record = guestInfo["record"].ToString();
                }

                g.roles = guestInfo["roles"].ToString();
                g.log = guestInfo["log"].ToString();
                g.id = Int64.Parse(guestInfo["id"].ToString());
                g.refId = guestInfo["refId"].ToString();
                g.name = guestInfo["name"].ToString();

                // From the guest participant entry, not its profile.
                g.role = guestDict["role"].ToString();
                g.status = guestDict["status"].ToString();
                g.score = Double.Parse(guestDict["score"].ToString());
                g.win = Int32.Parse(guestDict["win"].ToString());
            }

            // Fallback for an entry that is itself a flat profile with no host or guest wrapper.
            // The profile goes into guest and host stays at defaults, and this runs whether or not
            // game was present.
            if ((!d.Contains("host")) && (!d.Contains("guest")))
            {
                PLGameData.Player p = gameData.guest;

                // email, isFriend, roles, log, role, status, score and win are not read here and
                // keep their defaults.
                p.bestScore = Double.Parse(d["bestScore"].ToString());
                p.averageScore = Double.Parse(d["averageScore"].ToString());

                if (d.Contains("pos"))
                {
                    p.pos = Int32.Parse(d["pos"].ToString());
                }

                if (d.Contains("previousPos"))
                {
                    p.previousPos = Int32.Parse(d["previousPos"].ToString());
                }

                if (d.Contains("level"))
                {
                    p.level = Int32.Parse(d["level"].ToString());
                }

                // Same level bands as the host and guest blocks.
                if (p.level < 10)
                {
                    p.ranking = "beginner";
                }
                else if (p.level < 20)
                {
                    p.ranking = "intermediate";
                }
                else if (p.level < 40)
                {
                    p.ranking = "advanced";
                }
                else if (p.level < 60)
                {
                    p.ranking = "professional";
                }
                else if (p.level < 80)
                {
                    p.ranking = "world class";
                }
                else if (p.level < 100)
                {
                    p.ranking = "superstar";
                }
                else if (p.level == 100)
                {
                    p.ranking = "legend";
                }

                // These three counters are required.
                p.winCount = Int32.Parse(d["winCount"].ToString());
                p.loseCount = Int32.Parse(d["loseCount"].ToString());
                p.gameCount = Int32.Parse(d["gameCount"].ToString());

                // Unlike the host and guest blocks, coinCount and gemCount are optional here and
                // stay 0 when absent.
                if (d.Contains("coinCount"))
                {
                    p.coinCount = Int32.Parse(d["coinCount"].ToString());
                }

                if (d.Contains("gemCount"))
                {
                    p.gemCount = Int32.Parse(d["gemCount"].ToString());
                }

                if (d.Contains("record"))
                {
                    p.record = d["record"].ToString();
                }

                // id, refId and name remain required.
                p.id = Int64.Parse(d["id"].ToString());
                p.refId = d["refId"].ToString();
                p.name = d["name"].ToString();
            }

            return gameData;
        }


        /// <summary>
        /// Applies the ParseGameData steps to each element in order. An empty list yields an empty
        /// list, and one failing element throws out of the whole call.
        /// </summary>
        public static List<PLGameData> ParseGameDataArray(IList inputGames)
        {
            List<PLGameData> gamesData = new List<PLGameData>();

            for (int i = 0; i < inputGames.Count; i++)
            {
                // Each element must be a dictionary or the cast throws.
                IDictionary d = (IDictionary)inputGames[i];
                
                // A fresh object per element, so nothing carries over between entries.
                PLGameData gameData = new PLGameData();

                if (d.Contains("game"))
                {
                    IDictionary gameDict = (IDictionary)d["game"];

                    PLGameData.Game g = gameData.game;

                    // Seven required keys; name is not read.
                    g.type = gameDict["type"].ToString();
                    g.status = gameDict["status"].ToString();
                    g.size = Int32.Parse(gameDict["size"].ToString());
                    g.current = Int32.Parse(gameDict["current"].ToString());
                    g.gemType = gameDict["gemType"].ToString();
                    g.gems = Int32.Parse(gameDict["gems"].ToString());
                    g.id = Int64.Parse(gameDict["id"].ToString());
                }
                
                // Host participant entry with the profile nested under player.
                if (d.Contains("host"))
                {
                    IDictionary hostDict = (IDictionary)d["host"];
                    IDictionary hostInfo = (IDictionary)hostDict["player"];
                    
                    PLGameData.Player h = gameData.host;
                    
                    h.email = hostInfo["email"].ToString();
                    // Must be a boxed bool.
                    h.isFriend = (bool)hostInfo["isFriend"];
                    h.bestScore = Double.Parse(hostInfo["bestScore"].ToString());
                    h.averageScore = Double.Parse(hostInfo["averageScore"].ToString());
                    
                    if (hostInfo.Contains("pos"))
                    {
                        h.pos = Int32.Parse(hostInfo["pos"].ToString());
                    }
                    
                    if (hostInfo.Contains("previousPos"))
                    {
                        h.previousPos = Int32.Parse(hostInfo["previousPos"].ToString());
                    }
                    
                    // Optional; stays 0 when absent.
                    if (hostInfo.Contains("level"))
                    {
                        h.level = Int32.Parse(hostInfo["level"].ToString());
                    }
                    
                    // Level 10 fails < 10 and becomes intermediate; each bound is exclusive.
                    if (h.level < 10)
                    {
                        h.ranking = "beginner";
                    }
                    else if (h.level < 20)
                    {
                        h.ranking = "intermediate";
                    }
                    else if (h.level < 40)
                    {
                        h.ranking = "advanced";
                    }
                    else if (h.level < 60)
                    {
                        h.ranking = "professional";
                    }
                    else if (h.level < 80)
                    {
                        h.ranking = "world class";
                    }
                    else if (h.level < 100)
                    {
                        h.ranking = "superstar";
                    }
                    else if (h.level == 100)
                    {
                        h.ranking = "legend";
                    }

                    // Required counters.
                    h.winCount = Int32.Parse(hostInfo["winCount"].ToString());
                    h.loseCount = Int32.Parse(hostInfo["loseCount"].ToString());
                    h.gameCount = Int32.Parse(hostInfo["gameCount"].ToString());
                    h.coinCount = Int32.Parse(hostInfo["coinCount"].ToString());
                    h.gemCount = Int32.Parse(hostInfo["gemCount"].ToString());
                    
                    if (hostInfo.Contains("record"))
                    {
                        h.record = hostInfo["record"].ToString();
                    }

                    h.roles = hostInfo["roles"].ToString();
                    h.log = hostInfo["log"].ToString();
                    h.id = Int64.Parse(hostInfo["id"].ToString());
                    h.refId = hostInfo["refId"].ToString();
                    h.name = hostInfo["name"].ToString();
                    
                    // From the outer participant entry.
                    h.role = hostDict["role"].ToString();
                    h.status = hostDict["status"].ToString();
                    h.score = Double.Parse(hostDict["score"].ToString());
                    h.win = Int32.Parse(hostDict["win"].ToString());
                    
                }
                
                // Guest parsed by the same steps as the host, into gameData.guest.
                if (d.Contains("guest"))
                {
                    IDictionary guestDict = (IDictionary)d["guest"];
                    IDictionary guestInfo = (IDictionary)guestDict["player"];
                    
                    PLGameData.Player g = gameData.guest;
                    
                    g.email = guestInfo["email"].ToString();
                    // Must be a boxed bool.
                    g.isFriend = (bool)guestInfo["isFriend"];
                    g.bestScore = Double.Parse(guestInfo["bestScore"].ToString());
                    g.averageScore = Double.Parse(guestInfo["averageScore"].ToString());
                    
                    if (guestInfo.Contains("pos"))
                    {
                        g.pos = Int32.Parse(guestInfo["pos"].ToString());
                    }
                    
                    if (guestInfo.Contains("previousPos"))
                    {
                        g.previousPos = Int32.Parse(guestInfo["previousPos"].ToString());
                    }
                    
                    if (guestInfo.Contains("level"))
                    {
                        g.level = Int32.Parse(guestInfo["level"].ToString());
                    }
                    
                    // Same bands; a missing level gives beginner.
                    if (g.level < 10)
                    {
                        g.ranking = "beginner";
                    }
                    else if (g.level < 20)
                    {
                        g.ranking = "intermediate";
                    }
                    else if (g.level < 40)
                    {
                        g.ranking = "advanced";
                    }
                    else if (g.level < 60)
                    {
                        g.ranking = "professional";
                    }
                    else if (g.level < 80)
                    {
                        g.ranking = "world class";
                    }
                    else if (g.level < 100)
                    {
                        g.ranking = "superstar";
                    }
                    else if (g.level == 100)
                    {
                        g.ranking = "legend";
                    }

                    // Required counters.
                    g.winCount = Int32.Parse(guestInfo["winCount"].ToString());
                    g.loseCount = Int32.Parse(guestInfo["loseCount"].ToString());
                    g.gameCount = Int32.Parse(guestInfo["gameCount"].ToString());
                    g.coinCount = Int32.Parse(guestInfo["coinCount"].ToString());
                    g.gemCount = Int32.Parse(guestInfo["gemCount"].ToString());

                    if (guestInfo.Contains("record"))
                    {
                        g.record = guestInfo["record"].ToString();
                    }

                    g.roles = guestInfo["roles"].ToString();
                    g.log = guestInfo["log"].ToString();
                    g.id = Int64.Parse(guestInfo["id"].ToString());
                    g.refId = guestInfo["refId"].ToString();
                    g.name = guestInfo["name"].ToString();
                    
                    // From the outer participant entry.
                    g.role = guestDict["role"].ToString();
                    g.status = guestDict["status"].ToString();
                    g.score = Double.Parse(guestDict["score"].ToString());
                    g.win = Int32.Parse(guestDict["win"].ToString());
                }
                
                // Flat-profile fallback: with neither wrapper, the entry itself fills guest.
                if ((!d.Contains("host")) && (!d.Contains("guest")))
                {
                    PLGameData.Player p = gameData.guest;
                    
                    // Only profile keys are read; email, isFriend, roles, log, role, status, score
                    // and win keep their defaults.
                    p.bestScore = Double.Parse(d["bestScore"].ToString());
                    p.averageScore = Double.Parse(d["averageScore"].ToString());
                    
                    if (d.Contains("pos"))
                    {
                        p.pos = Int32.Parse(d["pos"].ToString());
                    }
                    
                    if (d.Contains("previousPos"))
                    {
                        p.previousPos = Int32.Parse(d["previousPos"].ToString());
                    }
                    
                    if (d.Contains("level"))
                    {
                        p.level = Int32.Parse(d["level"].ToString());
                    }
                    
                    // Same bands as above; level 100 gives legend.
                    if (p.level < 10)
                    {
                        p.ranking = "beginner";
                    }
                    else if (p.level < 20)
                    {
                        p.ranking = "intermediate";
                    }
                    else if (p.level < 40)
                    {
                        p.ranking = "advanced";
                    }
                    else if (p.level < 60)
                    {
                        p.ranking = "professional";
                    }
                    else if (p.level < 80)
                    {
                        p.ranking = "world class";
                    }
                    else if (p.level < 100)
                    {
                        p.ranking = "superstar";
                    }
                    else if (p.level == 100)
                    {
                        p.ranking = "legend";
                    }
                    
                    // Required counters.
                    p.winCount = Int32.Parse(d["winCount"].ToString());
                    p.loseCount = Int32.Parse(d["loseCount"].ToString());
                    p.gameCount = Int32.Parse(d["gameCount"].ToString());

                    // Reads gemCount before coinCount, the reverse of ParseGameData; both are
                    // optional, and the order does not change the result.
                    if (d.Contains("gemCount"))
                    {
                        p.gemCount = Int32.Parse(d["gemCount"].ToString());
                    }

                    if (d.Contains("coinCount"))
                    {
                        p.coinCount = Int32.Parse(d["coinCount"].ToString());
                    }

                    if (d.Contains("record"))
                    {
                        p.record = d["record"].ToString();
                    }
                    
                    // id, refId and name are still required.
                    p.id = Int64.Parse(d["id"].ToString());
                    p.refId = d["refId"].ToString();
                    p.name = d["name"].ToString();
                }

                // Added even when no known key matched, so the output has one item per input
                // element.
                gamesData.Add(gameData);
            }
            
            return gamesData;
        }
        
    }
}
