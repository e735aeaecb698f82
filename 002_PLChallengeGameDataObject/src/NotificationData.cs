/*
 * One notification, filled by DataManager.ParseNotificationListData and kept in
 * InfoData.Notification. Type is the kind of notification ("FriendRequest", "QuickMatch",
 * "GroupChallenge", "Tournament") and ID is what the notification data request sends.
 */
public sealed class NotificationData
{
   private string id;
   private string type;
   private string date;
   private string content;

   #region Properties

   public string ID
   {
      get { return id; }
      set { id = value; }
   }

   public string Type
   {
      get { return type; }
      set { type = value; }
   }

   public string Date
   {
      get { return date; }
      set { date = value; }
   }

   public string Content
   {
      get { return content; }
      set { content = value; }
   }

   #endregion
}
