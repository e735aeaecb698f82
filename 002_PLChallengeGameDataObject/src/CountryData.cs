/*
 * Stores a country name and ID, a list of countries and a string-to-string country map, all
 * reachable through a shared static Instance.
 */
#region

using System.Collections.Generic;

#endregion

public sealed class CountryData
{
   private string name;
   private string id;
   private List<string> countryList;
   /// <summary>
   /// Starts as an empty map, so reads work before anything is assigned; countryList, by contrast,
   /// stays null until it is set.
   /// </summary>
   private Dictionary<string, string> countryDictionary = new Dictionary<string, string>();
   public static readonly CountryData Instance = new CountryData();

   #region Properties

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

   public List<string> CountryList
   {
      get { return countryList; }
      set { countryList = value; }
   }

   public Dictionary<string, string> CountryDictionary
   {
      get { return countryDictionary; }
      set { countryDictionary = value; }
   }

   #endregion
}
