/// <summary>
/// Formats scores and money for the labels.
/// </summary>
public class CurrencyFormatter
{
	/// <summary>
	/// The amount with its thousands grouped, as 12,500.
	/// </summary>
	public static string GetCashString( int amount )
	{
		return amount.ToString( "N0", System.Globalization.CultureInfo.InvariantCulture );
	} // end GetCashString()
}
