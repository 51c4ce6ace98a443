/// <summary>
/// Describes an episode's missions.
/// </summary>
public class MissionInfoGUI : GUIPopup
{
	public void Init( Episode.eID episodeId )
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
