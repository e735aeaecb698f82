/*
 * Describes a quick-match room: the opponent, plus the betting bounds and step. These are kept as
 * strings, so callers must parse them before comparing amounts.
 */
#region


#endregion

public sealed class QuickMatchRoomData : RoomData
{
   private OpponentData opponent;
   private string minBet;
   private string maxBet;
   private string betInterval;

   #region Properties

   /// <summary>
   /// Reads and writes the gameID field inherited from RoomData.
   /// </summary>
   public string GameID
   {
      get { return gameID; }
      set { gameID = value; }
   }

   public OpponentData Opponent
   {
      get { return opponent; }
      set { opponent = value; }
   }

   public string MinBet
   {
      get { return minBet; }
      set { minBet = value; }
   }

   public string MaxBet
   {
      get { return maxBet; }
      set { maxBet = value; }
   }

   public string BetInterval
   {
      get { return betInterval; }
      set { betInterval = value; }
   }

   #endregion
}
