/*
 * Describes a tournament room as strings: status, period, the player's rank, the gem stake, and
 * the prize pool type and amount. It inherits gameID from RoomData but, unlike QuickMatchRoomData,
 * declares no property to read or set it.
 */
#region


#endregion

public sealed class TournamentRoomData : RoomData
{
   private string status;
   private string period;
   private string playerRank;
   private string gemType;
   private string gemAmount;
   /// <summary>
   /// The prize pool is kept as a type and amount pair, in the same way as the gem stake.
   /// </summary>
   private string prizePoolType;
   private string prizePoolAmount;

   #region Properties

   public string Status
   {
      get { return status; }
      set { status = value; }
   }

   public string Period
   {
      get { return period; }
      set { period = value; }
   }

   public string PlayerRank
   {
      get { return playerRank; }
      set { playerRank = value; }
   }

   public string GemType
   {
      get { return gemType; }
      set { gemType = value; }
   }

   public string GemAmount
   {
      get { return gemAmount; }
      set { gemAmount = value; }
   }

   public string PrizePoolType
   {
      get { return prizePoolType; }
      set { prizePoolType = value; }
   }

   public string PrizePoolAmount
   {
      get { return prizePoolAmount; }
      set { prizePoolAmount = value; }
   }

   #endregion
}
