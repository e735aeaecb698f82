/*
 * Describes one past game record as strings: its name, type, status, size and current size, gem
 * stake, date, game ID, tournament tier and the opponents involved. Unlike the menu and info
 * holders it has no shared instance, so each record is a separate object, as the history list in
 * InfoData needs.
 */
#region

using System;
using System.Collections.Generic;

#endregion

public sealed class HistoryData
{
   private string name;
   private string type;
   private string status;
   private string size;
   private string currentSize;
   private string gemType;
   private string gemAmount;
   private string date;
   /// <summary>
   /// Exposed through the GameID property, not through a property named ID.
   /// </summary>
   private string id;
   private string tournamentTier;
   /// <summary>
   /// Null until assigned, so callers must set it before iterating.
   /// </summary>
   private List<OpponentData> opponentDataList;

   #region Properties

   public string Name
   {
      get { return name; }
      set { name = value; }
   }

   public string Type
   {
      get { return type; }
      set { type = value; }
   }

   public string Status
   {
      get { return status; }
      set { status = value; }
   }

   public string Size
   {
      get { return size; }
      set { size = value; }
   }

   public string CurrentSize
   {
      get { return currentSize; }
      set { currentSize = value; }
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

   public string Date
   {
      get { return date; }
      set { date = value; }
   }

   public string GameID
   {
      get { return id; }
      set { id = value; }
   }

   public string TournamentTier
   {
      get { return tournamentTier; }
      set { tournamentTier = value; }
   }

   public List<OpponentData> OpponentDataList
   {
      get { return opponentDataList; }
      set { opponentDataList = value; }
   }

   #endregion
}
