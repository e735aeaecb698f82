/*
 * One news item, filled by DataManager.ParseNewsData, kept in InfoData.News and shown on the
 * info news page.
 */
public sealed class NewsData
{
   private string startDate;
   private string endDate;
   private string title;
   private string content;

   #region Properties

   public string StartDate
   {
      get { return startDate; }
      set { startDate = value; }
   }

   public string EndDate
   {
      get { return endDate; }
      set { endDate = value; }
   }

   public string Title
   {
      get { return title; }
      set { title = value; }
   }

   public string Content
   {
      get { return content; }
      set { content = value; }
   }

   #endregion
}
