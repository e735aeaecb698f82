/*
 * Holds one gem entry's grade, type and amount, all as text.
 */
namespace PLGemsDataObject
{
    public class PLGemsData
    {
        public string grade;
        public string type;
        public string amount;
    }
}
