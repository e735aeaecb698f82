/*
 * Builds a PLGemsData list from a list of dictionaries, one item per element in input order; each
 * element needs grade, type and amount keys, or ToString on the missing value throws.
 */
using System.Collections;
using System.Collections.Generic;

namespace PLGemsDataObject
{
    static class PLGemsDataHelper
    {

        public static List<PLGemsData> ParseGemsDataArray(IList inputGems)
        {
            List<PLGemsData> gemsData = new List<PLGemsData>();

            for (int i = 0; i < inputGems.Count; i++)
            {
                IDictionary d = (IDictionary)inputGems[i];

                PLGemsData g = new PLGemsData();

                g.grade = d["grade"].ToString();
                g.type = d["type"].ToString();
                // amount is kept as its ToString text, not parsed into a number.
                g.amount = d["amount"].ToString();

                gemsData.Add(g);
            }

            return gemsData;
        }
    }
}
