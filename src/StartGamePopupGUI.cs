/*
 * Shows a start-of-level popup that, once Init has stored the level's save data, adds a friends
 * scoreboard when social login is ready and more than one social player is known. RefreshFriends
 * rebuilds that scroll list from the saved scores, then PositionThis moves the three panels to fit
 * the layout. RefreshLocalization reuses the same rebuild. Before Init runs, RefreshFriends does
 * nothing because _inited is still false.
 */
using System;
using System.Collections.Generic;
using P31RestKit;
using UnityEngine;

public class StartGamePopupGUI : GUIPopup
{
	public GameObject go_anim_comps;
	public GameObject go_star_comp_1;
	public GameObject go_star_comp_2;
	public GameObject go_star_comp_3;

	public PackedSprite ps_star_1;
	public PackedSprite ps_star_2;
	public PackedSprite ps_star_3;
	public PackedSprite panel_1;
	public PackedSprite panel_2;
	public PackedSprite panel_3;

	public MeshRenderer task2Icon;
	public MeshRenderer task3Icon;

	public PackedSprite ps_bgr;

	public GameObject go_friends_comp;
	public UIScrollList friends_scr_list;
	public LevelCompletedFriendGUI p_levelCompletedFriendGUI;

	private LevelSaveData _levelSaveData = null;
	private bool _isFirstCompAnim = true;
	private bool _inited = false;

	public void Init(LevelSaveData lsd)
	{
		_levelSaveData = lsd;

		InitLabels();
		InitButtons();

		// Set before RefreshFriends is called, since its guard would otherwise return at once.
		_inited = true;
		RefreshFriends();

		// Hide if friends comp active for loading visual fix
		if (P31LobbyManager.isSocialInitialized == true)
		{
			go_star_comp_1.SetActive(false);
			go_star_comp_2.SetActive(false);
			go_star_comp_3.SetActive(false);
		}
	}

	/// <summary>
	/// Fades the popup's buttons in and lets them take taps, or takes input away.
	/// </summary>
	public void FadeNGPButtonControll(bool fadeIn)
	{
		if (fadeIn)
			StartCoroutine(FadeIn(null, null));
		else
			_inputEnabled = false;
	}

	private void InitLabels()
	{ }

	private void InitButtons()
	{ }

	public void RefreshLocalization()
	{
		RefreshFriends();
	}

	public void RefreshFriends()
	{
		if (!_inited)
		{
			return;
		}

		// Requires more than one entry in the social player list; with only one entry, the friends
		// part is hidden.
		bool friendsEnabled = P31LobbyManager.isSocialInitialized && SocialPlayerList.instance.socialPlayerList.Count > 1;
		if (_levelSaveData != null && friendsEnabled)
		{
			go_friends_comp.SetActive(true);

			friends_scr_list.Clear();

			if (_levelSaveData.LevelCompleted)
			{
				// True when there are no saved friend scores. In that case only the authorized
				// user is shown, with a new score that sets just PlayerID, and that score is also
				// written into the save data.
				bool hasMyScore = _levelSaveData.FriendsScore == null || _levelSaveData.FriendsScore.Count == 0;
				SocialPlayerCollection friends = null;
				if (hasMyScore)
				{
					SocialPlayer me = FacebookLobbyManager.instance.GetPlayerById(SocialManager.AuthorizedUserId);
					if (me != null)
					{
						var myScore = new SocialLevelScore();
						myScore.PlayerID = me.id;
						friends = new SocialPlayerCollection();
						friends.Add(me);
						if (_levelSaveData.FriendsScore == null)
							_levelSaveData.FriendsScore = new List<SocialLevelScore>();
						_levelSaveData.FriendsScore.Add(myScore);
					}
				}
				else
				{
					// Sort by time
					Comparison<SocialLevelScore> comparison = delegate(SocialLevelScore o1, SocialLevelScore o2)
					{
						// Orders scores by ascending Time, so times 12 and 9 sort as 9, then 12;
						// equal times compare as 0.
						if (o1.Time < o2.Time)
						{
							return -1;
						}
						else if (o1.Time > o2.Time)
						{
							return 1;
						}
						else
						{
							return 0;
						}
					};

					// Sorts the saved list in place by ascending Time, so the fastest is first. It is
					// sorted before the players are looked up, so each row's player matches its score.
					_levelSaveData.FriendsScore.Sort(comparison);

					// Players not found in the Facebook lobby are skipped, so each row looks up
					// its player's own score.
					friends = new SocialPlayerCollection(_levelSaveData.FriendsScore.Count);
					foreach (SocialLevelScore score in _levelSaveData.FriendsScore)
					{
						SocialPlayer player = FacebookLobbyManager.instance.GetPlayerById(score.PlayerID);
						if (player != null)
						{
							friends.Add(player);
						}
					}
				}
				if (friends != null && friends.Count > 0)
				{
					// Caps the loop bound at 2, but the loop uses <=, so i runs from 0 to count
					// inclusive; with two or more scores, three passes are made.
					int count = Mathf.Min(_levelSaveData.FriendsScore.Count, 2);
					// Friends icon and score
					for (int i = 0; i <= count; ++i)
					{
						int index = friends.IndexOf(i);
						if (index == -1)
						{
							// Passes for which IndexOf returns -1 add no row.
							continue;
						}
						SocialLevelScore friendScore = _levelSaveData.FriendsScore.Find(s => s.PlayerID == friends[index].id);
						LevelCompletedFriendGUI item = Instantiate(p_levelCompletedFriendGUI) as LevelCompletedFriendGUI;
						item.Init(friends[index]);
						item.score_lbl.text = scores.PrepareFriendScore(friendScore);
						friends_scr_list.AddItem(item.gameObject);
						// The flag is true only on the pass where i equals the bound. With a
						// single fresh score of the user's own, Count is 1, so this is the second
						// pass (i = 1); otherwise it is i = 2.
						item.showStarsScore(friendScore, (i == (hasMyScore ? _levelSaveData.FriendsScore.Count : 2)));
						item.SetMatsColor();
						StartCoroutine(RendererYield(item));
					}
				}

				// Called once, after all rows have been added.
				friends_scr_list.ForceUpdateAnchors();
			}
		}
		else
		{
			go_friends_comp.SetActive(false);
		}

		PositionThis();
	}

	private void PositionThis()
	{
		// The friends layout puts the side panels at x 56 and -52 with y 110 and 37. The other
		// layout spreads them to x 76 and -76 and raises every y by 5. Unlike RefreshFriends, this
		// condition does not need more than one social player.
		if (P31LobbyManager.isSocialInitialized && _levelSaveData != null && _levelSaveData.LevelCompleted)
		{
			panel_1.SetPosition(56, 110);
			panel_2.SetPosition(0, 37);
			panel_3.SetPosition(-52, 110);
		}
		else
		{
			panel_1.SetPosition(76, 115);
			panel_2.SetPosition(0, 42);
			panel_3.SetPosition(-76, 115);
		}
	}

	private void OnBtn_Start_Input(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{ }
	}

	private void OnBtn_Close_Input(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{ }
	}

	private void OnBtn_Facebook_Input(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
		}
	}
}
