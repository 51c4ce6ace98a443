using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's text table for the current language, read from the Resources text asset
/// "Localization/&lt;language&gt;", one "key=text" a line. A key the table lacks reads as itself.
/// </summary>
public class LocalizationStore
{
	public static string language = "English";

	static Dictionary<string, string> table;
	static string tableLanguage;

	public static string Get( string key )
	{
		if( table == null || tableLanguage != language )
			Load();
		string text;
		return table.TryGetValue( key, out text ) ? text : key;
	} // end Get()

	static void Load()
	{
		table = new Dictionary<string, string>();
		tableLanguage = language;
		TextAsset asset = (TextAsset)Resources.Load( "Localization/" + language, typeof( TextAsset ) );
		if( asset == null )
			return;
		foreach( string line in asset.text.Split( '\n' ) )
		{
			int split = line.IndexOf( '=' );
			if( split > 0 )
				table[line.Substring( 0, split ).Trim()] = line.Substring( split + 1 ).Trim();
		}
	} // end Load()
}
