/// <summary>
/// Names of the game's fonts.
/// </summary>
public class Nanost
{
	public const string FONT_BOLD_CUSTOM = "BoldCustom";
}
