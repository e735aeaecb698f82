/*
 * Shared profile fields that FriendData, OpponentData and PlayerData expose through their own
 * properties.
 */
using UnityEngine;

public abstract class UserData {
    protected string name;
    protected string id;
    protected string rank;
    protected string rankPoint;
    protected string profilePicURL;
    protected Sprite profilePicTexture;
}
