/// <summary>
/// One stock entry: a User or Vip type, a grade and an amount, as strings.
/// </summary>
public sealed class StockData
{
    public StockType type;
    public string grade;
    public string amount;
	
    public enum StockType
    {
        User, Vip
    }
}
