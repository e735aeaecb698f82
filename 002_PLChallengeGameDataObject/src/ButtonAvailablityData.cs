/*
 * Holds one string value for each main-menu entry point: the play modes, control center, news,
 * notifications, history, friends and the rank page. A shared static Instance lets callers read
 * and write the same values from anywhere. Each property passes straight through to its private
 * field, with no checks.
 */
#region


#endregion

public class ButtonAvailablityData
{
   /// <summary>
   /// Created when the class is first used. The public default constructor still allows separate
   /// instances, and those do not share these values.
   /// </summary>
   public static readonly ButtonAvailablityData Instance = new ButtonAvailablityData();
   private string play;
   private string playPractice;
   private string playQuickMatch;
   private string playGroupChallenge;
   private string playTournament;
   private string controlCenter;
   private string news;
   private string notification;
   private string history;
   private string friend;
   private string rankPage;

   #region Properties

   public string Play
   {
      get { return play; }
      set { play = value; }
   }

   public string PlayPractice
   {
      get { return playPractice; }
      set { playPractice = value; }
   }

   public string PlayQuickMatch
   {
      get { return playQuickMatch; }
      set { playQuickMatch = value; }
   }

   public string PlayGroupChallenge
   {
      get { return playGroupChallenge; }
      set { playGroupChallenge = value; }
   }

   public string PlayTournament
   {
      get { return playTournament; }
      set { playTournament = value; }
   }

   public string ControlCenter
   {
      get { return controlCenter; }
      set { controlCenter = value; }
   }

   public string News
   {
      get { return news; }
      set { news = value; }
   }

   public string Notification
   {
      get { return notification; }
      set { notification = value; }
   }

   public string History
   {
      get { return history; }
      set { history = value; }
   }

   public string Friend
   {
      get { return friend; }
      set { friend = value; }
   }

   public string RankPage
   {
      get { return rankPage; }
      set { rankPage = value; }
   }

   #endregion
}
