/// <summary>
/// Layout numbers of the popups, in GUI units.
/// </summary>
public class Constant
{
	public const float CENTER_X = 0.0f;
	public const float SPRITE_TOP = 320.0f;
	public const float ScreenBottomYGap = 20.0f;
}
