/*
 * Collects the lists shown on the info views: news, notifications, game history, searched users,
 * top-ranked users and the player's own rank entry. It also holds one friend request and one game
 * record attached to notifications. All of these are reached through one shared static Instance,
 * so a value written by one caller is seen by every other reader.
 */
#region

using System.Collections.Generic;

#endregion

public sealed class InfoData
{
   /// <summary>
   /// Every field below starts null, so readers need a null check until a value has been assigned.
   /// </summary>
   public static readonly InfoData Instance = new InfoData();
   private List<NewsData> news;
   private List<NotificationData> notification;
   private List<HistoryData> history;
   private List<FriendData> searchedUsers;
   private List<FriendData> topRankUsers;
   private List<FriendData> personalRankUser;
   private FriendData notificationFriendRequest;
   private HistoryData notificationGameData;

   #region Properties

   public List<NewsData> News
   {
      get { return news; }
      set { news = value; }
   }

   public List<NotificationData> Notification
   {
      get { return notification; }
      set { notification = value; }
   }

   public List<HistoryData> History
   {
      get { return history; }
      set { history = value; }
   }

   public List<FriendData> SearchedUsers
   {
      get { return searchedUsers; }
      set { searchedUsers = value; }
   }

   public List<FriendData> TopRankUsers
   {
      get { return topRankUsers; }
      set { topRankUsers = value; }
   }

   public List<FriendData> PersonalRankUser
   {
      get { return personalRankUser; }
      set { personalRankUser = value; }
   }

   public FriendData NotificationFriendRequest
   {
      get { return notificationFriendRequest; }
      set { notificationFriendRequest = value; }
   }

   public HistoryData NotificationGameData
   {
      get { return notificationGameData; }
      set { notificationGameData = value; }
   }

   #endregion
}
