/// <summary>
/// Shown when the player has no life left to start a level.
/// </summary>
public class NotEnoughLifeGUI : GUIPopup
{
	public void Init( LevelSaveData lsd )
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
