/*
 * Lists social user events in a panel. Init fills the scroll list with one item per event and
 * starts hidden, while ReInit only rebuilds the labels and the list. The open and close buttons
 * toggle the panel's GameObject, and _isOpened keeps track of which state it is in.
 */
using System.Collections.Generic;
using UnityEngine;
using P31RestKit;

public class SocialUserEventsGUI : MonoBehaviour
{
	public PackedSprite ps_panel_bgr;
	public UIScrollList socialuserevent_scr_list;
	public SocialUserEventItemGUI p_SocialUserEventItemGUI;
	public UIButtonMessage btn_open;
	public UIButtonMessage btn_close;


	private List<SocialPlayerEvent> _socialUserEvents;
	/// <summary>
	/// Mirrors whether the panel's GameObject is active; the tap handlers check it so a repeated
	/// open or close tap does nothing.
	/// </summary>
	private bool _isOpened = false;


	public void Init(List<SocialPlayerEvent> socialUserEvents)
	{
		P31Debug.Log("[SocialUserEventsGUI_Init_" + _isOpened +"]");

		_socialUserEvents = socialUserEvents;

		InitLabels();
		InitButtons();
		InitScrollList();

		gameObject.SetActive(false);
		_isOpened = false;
	}

	/// <summary>
	/// Skips InitButtons, because its += subscriptions would otherwise stack and make each tap fire
	/// its handler once more per call.
	/// </summary>
	public void ReInit(List<SocialPlayerEvent> socialUserEvents)
	{
		P31Debug.Log("[SocialUserEventsGUI_ReInit_" + _isOpened + "]");

		_socialUserEvents = socialUserEvents;

		InitLabels();
		InitScrollList();
	}

	public void InitLabels()
	{
	}

	public void InitButtons()
	{
		btn_open.Input += OnBtn_Open_Input;
		btn_close.Input += OnBtn_Close_Input;
	}

	private void ReInitButtons()
	{
	}

	public void InitScrollList()
	{
		// Cleared first so that a rebuild replaces the old rows instead of adding to them; the
		// event list must already be set and must not be null.
		socialuserevent_scr_list.Clear();

		for (int i = 0; i < _socialUserEvents.Count; i++)
		{
			var userEventItemGUI = (SocialUserEventItemGUI)Instantiate(p_SocialUserEventItemGUI);
			userEventItemGUI.Init(_socialUserEvents[i]);

			socialuserevent_scr_list.AddItem(userEventItemGUI.gameObject);
		}

		socialuserevent_scr_list.ForceUpdateAnchors();
	}

	private void PositionThis()
	{
	}

	private void OnBtn_Open_Input(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && _isOpened == false)
		{
			gameObject.SetActive(true);
			_isOpened = true;
		}
	}

	private void OnBtn_Close_Input(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && _isOpened == true)
		{
			gameObject.SetActive(false);
			_isOpened = false;
		}
	}
}
