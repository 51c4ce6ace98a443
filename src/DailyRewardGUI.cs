/// <summary>
/// Shows the reward of the day.
/// </summary>
public class DailyRewardGUI : GUIPopup
{
	public void Init( Item.eID rewardItemId, int count )
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
