/// <summary>
/// Settings the level end screens read.
/// </summary>
public class LevelCompletedGUI_ch
{
	public enum eVibration
	{
		disabled,
		enabled
	}
}
