/*
 * Holds one friend's profile for display: name, ID, rank, rank points, picture URL and loaded
 * picture sprite. Each property is a plain get and set over the protected UserData fields, with no
 * checks or conversion.
 */
using UnityEngine;

public sealed class FriendData : UserData
{
    public FriendData ()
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
        set { profilePicTexture = value;}
    }
}
