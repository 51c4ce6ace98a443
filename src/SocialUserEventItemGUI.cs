/*
 * Holds one row of the social events list; Init keeps its event and uses the event's user id to
 * look up the matching player in the lobby manager's list.
 */
using UnityEngine;
using P31RestKit;

public class SocialUserEventItemGUI : MonoBehaviour
{
	public PackedSprite ps_user_pic;

	private SocialPlayer _friend = null;
	private SocialPlayerEvent _socialUserEvent = null;

	public void Init(SocialPlayerEvent socialUserEvent)
	{
		_socialUserEvent = socialUserEvent;
		_friend = P31LobbyManager.instance.GetPlayerFromList(_socialUserEvent.GetUserID());

		InitLabels();
		InitButtons();
	}

	public void InitLabels()
	{

	}

	public void InitButtons()
	{

	}
}
