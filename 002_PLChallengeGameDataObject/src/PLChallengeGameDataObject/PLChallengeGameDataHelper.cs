/*
 * Converts nested IDictionary and IList values into PLChallengeGameData. ParseGameData reads one
 * entry, and ParseChallengeGameDataArray runs the same steps over each list element, also logging
 * the remaining seconds. Most values pass through ToString and then Int32, Int64 or Double Parse,
 * so a boxed number and its text both work. The top-level keys remainingSeconds, game and guests
 * are optional, but inside game and each guest most keys are required: a missing key reads as null
 * and ToString throws, and unparsable text throws, ending the whole parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PLChallengeGameDataObject
{
    static class PLChallengeGameDataHelper
    {
        /// <summary>
        /// Absent top-level keys leave the constructor defaults: 0 seconds, empty game fields, no
        /// players.
        /// </summary>
        public static PLChallengeGameData ParseGameData(IDictionary d)
        {
            PLChallengeGameData gameData = new PLChallengeGameData();

            // remainingSeconds
            if (d.Contains("remainingSeconds"))
            {
                // A fractional value or one outside the Int32 range throws here.
                gameData.remainingSeconds = Int32.Parse(d["remainingSeconds"].ToString());
            }

            if (d.Contains("game"))
            {
                // Throws InvalidCastException if game is not a dictionary.
                IDictionary gameDict = (IDictionary)d["game"];

                // Writes into the ChallengeGame the constructor created rather than a new one.
                PLChallengeGameData.ChallengeGame g = gameData.game;

                g.name = gameDict["name"].ToString();
                g.type = gameDict["type"].ToString();
                g.status = gameDict["status"].ToString();
                g.size = Int32.Parse(gameDict["size"].ToString());
                g.current = Int32.Parse(gameDict["current"].ToString());
                g.gemType = gameDict["gemType"].ToString();
                g.gems = Int32.Parse(gameDict["gems"].ToString());
                g.id = Int64.Parse(gameDict["id"].ToString());
            }

            if (d.Contains("guests"))
            {
                // Each element is a participant entry holding role, status, score and win, with
                // the profile nested under player.
                IList players = (IList)d["guests"];

                for (int i = 0; i < players.Count; i++)
                {
                    IDictionary playerDict = (IDictionary)players[i];

                    IDictionary playerInfo = (IDictionary)playerDict["player"];

                    PLChallengeGameData.Player p = new PLChallengeGameData.Player();

                    p.email = playerInfo["email"].ToString();
                    // Unboxing cast: isFriend must be stored as a bool; text such as true throws.
                    p.isFriend = (bool)playerInfo["isFriend"];
                    // Double.Parse follows the current culture, so the decimal separator it
                    // expects depends on device settings.
                    p.bestScore = Double.Parse(playerInfo["bestScore"].ToString());
                    p.averageScore = Double.Parse(playerInfo["averageScore"].ToString());

                    if (playerInfo.Contains("pos"))
                    {
                        p.pos = Int32.Parse(playerInfo["pos"].ToString());
                    }

                    if (playerInfo.Contains("previousPos"))
                    {
                        p.previousPos = Int32.Parse(playerInfo["previousPos"].ToString());
                    }

                    if (playerInfo.Contains("level"))
                    {
                        p.level = Int32.Parse(playerInfo["level"].ToString());
                    }

                    // Bands are tested from the lowest up, so the first bound the level is below
                    // wins: level 25 fails < 10 and < 20 and becomes advanced. A missing or
                    // negative level gives beginner, only exactly 100 gives legend, and a level
                    // above 100 matches no branch, leaving ranking null.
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

                    // These five counters are required.
                    p.winCount = Int32.Parse(playerInfo["winCount"].ToString());
                    p.loseCount = Int32.Parse(playerInfo["loseCount"].ToString());
                    p.gameCount = Int32.Parse(playerInfo["gameCount"].ToString());
                    p.coinCount = Int32.Parse(playerInfo["coinCount"].ToString());
                    p.gemCount = Int32.Parse(playerInfo["gemCount"].ToString());

                    // record is optional and stays null when absent.
                    if (playerInfo.Contains("record"))
                    {
                        p.record = playerInfo["record"].ToString();
                    }

                    p.roles = playerInfo["roles"].ToString();
                    p.log = playerInfo["log"].ToString();
                    p.id = Int64.Parse(playerInfo["id"].ToString());
                    p.refId = playerInfo["refId"].ToString();
                    p.name = playerInfo["name"].ToString();

                    // Read from the outer participant entry, not the nested profile.
                    p.role = playerDict["role"].ToString();
                    p.status = playerDict["status"].ToString();
                    p.score = Double.Parse(playerDict["score"].ToString());
                    p.win = Int32.Parse(playerDict["win"].ToString());

                    // Players keep the order of the guests list.
                    gameData.players.Add(p);
                }
            }

            return gameData;
        }

        /// <summary>
        /// Applies the ParseGameData steps to each element in order. An empty list gives an empty
        /// result, and one failing element throws out of the whole call, so no partial list comes
        /// back.
        /// </summary>
        public static List<PLChallengeGameData> ParseChallengeGameDataArray(IList inputGames)
        {
            List<PLChallengeGameData> gamesData = new List<PLChallengeGameData>();

            for (int i = 0; i < inputGames.Count; i++)
            {
                // Each element must be a dictionary or the cast throws.
                IDictionary d = (IDictionary)inputGames[i];

                PLChallengeGameData gameData = new PLChallengeGameData();

                // remainingSeconds
                if (d.Contains("remainingSeconds"))
                {
                    gameData.remainingSeconds = Int32.Parse(d["remainingSeconds"].ToString());
                    // ParseGameData does not log this.
                    Debug.Log("Remaining Seconds: " + gameData.remainingSeconds);
                }

                if (d.Contains("game"))
                {
                    // Same required game keys as in ParseGameData.
                    IDictionary gameDict = (IDictionary)d["game"];

                    PLChallengeGameData.ChallengeGame g = gameData.game;

                    g.name = gameDict["name"].ToString();
                    g.type = gameDict["type"].ToString();
                    g.status = gameDict["status"].ToString();
                    g.size = Int32.Parse(gameDict["size"].ToString());
                    g.current = Int32.Parse(gameDict["current"].ToString());
                    g.gemType = gameDict["gemType"].ToString();
                    g.gems = Int32.Parse(gameDict["gems"].ToString());
                    g.id = Int64.Parse(gameDict["id"].ToString());
                }

                if (d.Contains("guests"))
                {
                    // Participant entries with the profile nested under player, as in
                    // ParseGameData.
                    IList players = (IList)d["guests"];

                    for (int j = 0; j < players.Count; j++)
                    {
                        IDictionary playerDict = (IDictionary)players[j];

                        IDictionary playerInfo = (IDictionary)playerDict["player"];

                        PLChallengeGameData.Player p = new PLChallengeGameData.Player();

                        p.email = playerInfo["email"].ToString();
                        // Must be a boxed bool, as in ParseGameData.
                        p.isFriend = (bool)playerInfo["isFriend"];
                        p.bestScore = Double.Parse(playerInfo["bestScore"].ToString());
                        p.averageScore = Double.Parse(playerInfo["averageScore"].ToString());

                        if (playerInfo.Contains("pos"))
                        {
                            p.pos = Int32.Parse(playerInfo["pos"].ToString());
                        }

                        if (playerInfo.Contains("previousPos"))
                        {
                            p.previousPos = Int32.Parse(playerInfo["previousPos"].ToString());
                        }

                        // Missing level stays 0 and falls into the first band below.
                        if (playerInfo.Contains("level"))
                        {
                            p.level = Int32.Parse(playerInfo["level"].ToString());
                        }

                        // Same bands as in ParseGameData: level 99 stops at superstar, and level
                        // 100 reaches the last test and becomes legend.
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

                        // Required counters; a missing key throws.
                        p.winCount = Int32.Parse(playerInfo["winCount"].ToString());
                        p.loseCount = Int32.Parse(playerInfo["loseCount"].ToString());
                        p.gameCount = Int32.Parse(playerInfo["gameCount"].ToString());
                        p.coinCount = Int32.Parse(playerInfo["coinCount"].ToString());
                        p.gemCount = Int32.Parse(playerInfo["gemCount"].ToString());

                        if (playerInfo.Contains("record"))
                        {
                            p.record = playerInfo["record"].ToString();
                        }

                        p.roles = playerInfo["roles"].ToString();
                        p.log = playerInfo["log"].ToString();
                        p.id = Int64.Parse(playerInfo["id"].ToString());
                        p.refId = playerInfo["refId"].ToString();
                        p.name = playerInfo["name"].ToString();

                        // Taken from the participant entry, not the profile.
                        p.role = playerDict["role"].ToString();
                        p.status = playerDict["status"].ToString();
                        p.score = Double.Parse(playerDict["score"].ToString());
                        p.win = Int32.Parse(playerDict["win"].ToString());

                        gameData.players.Add(p);
                    }
                }

                // Added even when the entry had none of the known keys, so the output has one item
                // per input element.
                gamesData.Add(gameData);
            }

            return gamesData;
        }
    }
}
