/*
 * Holds the local player's profile, best score, tournament rank and points, stock entries and
 * friend list, shared through Instance. The inherited profile fields start null, while the strings
 * added here start empty.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class PlayerData : UserData
{
    /// <summary>
    /// The constructor is public, so other PlayerData objects can exist alongside this shared one.
    /// </summary>
    public static readonly PlayerData Instance = new PlayerData();
    public PlayerData ()
    {
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    
    public string ID
    {
        get { return id; }
        set { id = value; }
    }
    
    public string Rank
    {
        get { return rank; }
        set { rank = value; }
    }
    
    public string RankPoint
    {
        get { return rankPoint; }
        set { rankPoint = value; }
    }

    public string ProfilePicURL
    {
        get { return profilePicURL; }
        set { profilePicURL = value; }
    }
    
    public Sprite ProfilePicTexture
    {
        get { return profilePicTexture; }
        set { profilePicTexture = value; }
    }

    private string bestScore = string.Empty;
    public string BestScore
    {
        get { return bestScore; }
        set { bestScore = value; }
    }
    
    private string tournamentRank = string.Empty;
    public string TournamentRank
    {
        get { return tournamentRank; }
        set { tournamentRank = value; }
    }
    
    private string tournamentRankPoint = string.Empty;
    public string TournamentRankPoint
    {
        get { return tournamentRankPoint; }
        set { tournamentRankPoint = value; }
    }
    
    /// <summary>
    /// Null until assigned, so code reading PlayerStock or FriendList must check for null or set
    /// the list first.
    /// </summary>
    private List<StockData> playerStock;
    public List<StockData> PlayerStock
    {
        get { return playerStock; }
        set { playerStock = value; }
    }
    
    private List<FriendData> friendList;
    public List<FriendData> FriendList
    {
        get { return friendList; }
        set { friendList = value; }
    }
}
