/*
 * Holds an opponent's profile, exposed over the UserData fields, plus their match score, standing
 * and win amount. All of these are strings, stored as given with no parsing or checks.
 */
using UnityEngine;

public sealed class OpponentData : UserData
{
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
    
    /// <summary>
    /// These three fields have no initial value, so they read as null until set.
    /// </summary>
    private string score;
    private string standing;
    private string winAmount;

    public string Score
    {
        get { return score; }
        set { score = value; }
    }
    
    public string Standing
    {
        get { return standing; }
        set { standing = value; }
    }
    
    public string WinAmount
    {
        get { return winAmount; }
        set { winAmount = value; }
    }
}
