/*
 * Owns the scene's popups. Each Show method instantiates the matching prefab from the editor-set
 * p_ fields, parents it under this layer, calls its Init and keeps the instance in a private
 * field; the matching Close destroys it. Most Show methods place the popup at the layer's x and y,
 * with a z taken from the shared ACTUAL_Z counter. Many also register the first GUI on the GUI
 * stack with BackButtonManager, which Close undoes with RemoveTopGUIByClass. Refresh methods and
 * RefreshLocalization forward only to popups that are open, relying on Unity's overloaded null
 * check, which treats destroyed objects as null.
 */
using UnityEngine;

public partial class PopupLayer : MonoBehaviour
{
	private static float DISTANCE_Z;
	/// <summary>
	/// Popups are stacked in depth by this shared counter, which only grows.
	/// Each Show pre-increments it, so a newer popup always gets a higher z than any earlier one.
	/// </summary>
	private static float ACTUAL_Z   = 0;

	/// <summary>
	/// Index 0 of this stack is cast to GUIBattle_AM in most methods and to MapGUI in
	/// DestroyMapGUINewPacPopup, so each caller assumes which GUI sits first.
	/// </summary>
	System.Collections.Generic.List<GUILayer> GetGUIStackManager() { return GUILayer.GetGUIStackManager(); }
	//Set by editor
	public StartGamePopupGUI p_startGamePopupGUI;
	public LevelCompletedGUI p_levelCompletedGUI;
	public LevelCompletedTextGUI p_levelCompletedTextGUI;
	public LevelFailedTextGUI p_levelFailedTextGUI;
	public MissionInfoGUI p_missionInfoGUI;
	public ReadyPopupGUI p_readyPopupGUI;
	public NotEnoughLifeGUI p_notEnoughLifeGUI;
	public SyncGUI p_SyncGUI;
	public PauseGUI p_pauseGUI;
	public OptionsGUI p_optionsGUI;
	public PopupOkGUI p_popupOkGUI;
	public IAPScreenGUI p_IAPScreenGUI;
	public InboxGUI p_InboxGUI;
	public SaveMePopupGUI p_SaveMePopupGUI;
	public GiveCherryGUI p_GiveCherryGUI;
	public AboutGUI p_AboutGUI;
	public TutorialGUI p_tutorialGUI;
	public QuitPopupGUI p_QuitPopupGUI;
	public IAPScreenLoadingGUI p_IAPScreenLoadingGUI;
	public ControlSelectGUI p_ControlSelectGUI;
	public DailyRewardGUI p_DailyRewardGUI;
	public MapGUINewPacPopup p_MapGUINewPacPopup;
	
	//Member variables
	StartGamePopupGUI		startGamePopupGUI;
	/// <summary>
	/// Each field holds the live popup made by its Show method. Unity's null check turns true once
	/// that popup is destroyed, and the guards and Close methods rely on this.
	/// </summary>
	LevelCompletedGUI		levelCompletedGUI;
	LevelCompletedTextGUI	levelCompletedTextGUI;
	LevelFailedTextGUI		levelFailedTextGUI;
	MissionInfoGUI			missionInfoGUI;
	ReadyPopupGUI			readyPopupGUI;
	NotEnoughLifeGUI		notEnoughLifeGUI;
	PauseGUI				pauseGUI;
	OptionsGUI				optionsGUI;
	PopupOkGUI				popupOkGUI;
	IAPScreenGUI			iapScreenGUI;
	InboxGUI				inboxGUI;
	SaveMePopupGUI			saveMePopupGUI;
	GiveCherryGUI			giveCherryGUI;
	AboutGUI				aboutGUI;
	TutorialGUI				tutorialGUI;
	QuitPopupGUI			quitPopupGUI;
	IAPScreenLoadingGUI		iapScreenLoadingGUI;
	ControlSelectGUI		controlSelectGUI;
	DailyRewardGUI			dailyRewardGUI;
	MapGUINewPacPopup		mapGUINewPacPopup;
	
	public void ShowStartGamePopupGUI( LevelSaveData lsd )
	{
		Vector3 pos = gameObject.transform.position;

		// Unlike the guarded Show methods, this one creates a new popup on every call and keeps
		// only the newest in the field. The z is pre-incremented, so if ACTUAL_Z is 4 this popup
		// sits at 5.
		startGamePopupGUI = (StartGamePopupGUI)Instantiate( p_startGamePopupGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
		// Setting parent after Instantiate keeps the world position just computed.
		startGamePopupGUI.transform.parent = transform;
		
		startGamePopupGUI.Init( lsd );
		startGamePopupGUI.FadeNGPButtonControll(true);
		
		// BackButtonManager receives the first GUI on the stack rather than the popup, and
		// CloseStartGamePopupGUI removes it again through RemoveTopGUIByClass.
		BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );
		
		JFFAnalytics.Instance.ShowStartGamePopupGUI();
	}
	
	/// <summary>
	/// Refresh methods like this one do nothing while their popup is closed.
	/// </summary>
	public void RefreshStarGameGUIFriends()
	{
		if( startGamePopupGUI != null )
			startGamePopupGUI.RefreshFriends();
	}
	
	public void CloseStartGamePopupGUI()
	{
		if( startGamePopupGUI != null )
		{
			// Analytics is reported only when a popup was actually open.
			Destroy( startGamePopupGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<StartGamePopupGUI>();
			
			JFFAnalytics.Instance.CloseStartGamePopupGUI();
		}
	}
	
	/// <summary>
	/// Created on every call without a guard. The results go to both Init and analytics before the
	/// battle GUI is disabled behind the popup.
	/// </summary>
	public void ShowLevelCompletedGUI( Results results )
	{
		Vector3 pos = gameObject.transform.position;

		levelCompletedGUI = (LevelCompletedGUI)Instantiate( p_levelCompletedGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
		levelCompletedGUI.transform.parent = transform;
		
		levelCompletedGUI.Init( results );
		
		BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );
		
		JFFAnalytics.Instance.ShowLevelCompletedGUI( results );
		
		((GUIBattle_AM)GetGUIStackManager()[0]).DisableGUI();

	}
	
	public void CloseLevelCompletedGUI()
	{
		if( levelCompletedGUI != null )
		{
			Destroy( levelCompletedGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<LevelCompletedGUI>();
		}
	}
	
	/// <summary>
	/// Text popups keep the prefab's own transform instead of the z counter and are not added to
	/// BackButtonManager.
	/// </summary>
	public void ShowLevelCompletedTextGUI( Results results )
	{
		levelCompletedTextGUI = (LevelCompletedTextGUI)Instantiate( p_levelCompletedTextGUI );
		levelCompletedTextGUI.transform.parent = transform;
		
		levelCompletedTextGUI.Init( results  );
		
	}
	
	public void RefreshLevelCompletedGUIFriends()
	{
		if( levelCompletedGUI != null )
			levelCompletedGUI.RefreshFriends();
	}
	
	public void CloseLevelCompletedTextGUI()
	{
		if( levelCompletedTextGUI != null )
			Destroy( levelCompletedTextGUI.gameObject );
	}
	
	public void ShowLevelFailedTextGUI( Results results )
	{
		levelFailedTextGUI = (LevelFailedTextGUI)Instantiate( p_levelFailedTextGUI );
		levelFailedTextGUI.transform.parent = transform;
		
		levelFailedTextGUI.Init( results  );
	}
	
	public void CloseLevelFailedTextGUI()
	{
		if( levelFailedTextGUI != null )
			Destroy( levelFailedTextGUI.gameObject );
	}
	
	/// <summary>
	/// Placed like the text popups, but registered with BackButtonManager and analytics.
	/// </summary>
	public void ShowMissionInfoGUI( Episode.eID episodeId )
	{
		missionInfoGUI = (MissionInfoGUI)Instantiate( p_missionInfoGUI );
		missionInfoGUI.transform.parent = transform;
		
		missionInfoGUI.Init( episodeId  );
		
		BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );
		
		JFFAnalytics.Instance.ShowMissionInfoGUI();
	}
	
	public void CloseMissionInfoGUI()
	{
		if( missionInfoGUI != null )
		{
			Destroy( missionInfoGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<MissionInfoGUI>();
			
			JFFAnalytics.Instance.CloseMissionInfoGUI();
		}
	}
	
	public void ShowReadyPopupGUI()
	{
		Vector3 pos = gameObject.transform.position;

		// The ready popup is not registered with BackButtonManager.
		readyPopupGUI = (ReadyPopupGUI)Instantiate( p_readyPopupGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
		readyPopupGUI.transform.parent = transform;
		
		readyPopupGUI.Init();
		
		JFFAnalytics.Instance.ShowReadyPopupGUI();
	}
	
	/// <summary>
	/// Reports to analytics on close but removes nothing from BackButtonManager, matching its Show.
	/// </summary>
	public void CloseReadyPopupGUI()
	{
		if( readyPopupGUI != null )
		{
			Destroy( readyPopupGUI.gameObject );
			
			JFFAnalytics.Instance.ReadyPopupGUI();
		}
	}
	
	public void ShowNotEnoughLifeGUI( LevelSaveData lsd )
	{
		// Guarded Show methods create nothing while an instance exists. Destroy takes effect at
		// the end of the frame, so a Close followed by a Show in the same frame still finds the
		// old instance and skips creation.
		if( notEnoughLifeGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			notEnoughLifeGUI = (NotEnoughLifeGUI)Instantiate( p_notEnoughLifeGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			notEnoughLifeGUI.transform.parent = transform;
			
			notEnoughLifeGUI.Init( lsd );

			BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );
		}
	}
	
	public void CloseNotEnoughLifeGUI()
	{
		if( notEnoughLifeGUI != null )
		{
			Destroy( notEnoughLifeGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<NotEnoughLifeGUI>();
		}
	}
	
	/// <summary>
	/// Init starts the pause popup's FadeIn, and its buttons ignore taps until that finishes.
	/// </summary>
	public void ShowPauseGUI( LevelSaveData lsd )
	{
		if( pauseGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			pauseGUI = (PauseGUI)Instantiate( p_pauseGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			pauseGUI.transform.parent = transform;
			
			pauseGUI.Init( lsd );

			BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );
		}
	}
	
	/// <summary>
	/// Sets the flag directly, so input turns on without waiting for the pause popup's FadeIn
	/// clips.
	/// </summary>
	public void PauseGUI_SetInputEnabled() { if( pauseGUI != null ) pauseGUI._inputEnabled = true; }
	
	public void ClosePauseGUI()
	{
		if( pauseGUI != null )
		{
			Destroy( pauseGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<PauseGUI>();
		}
	}
	
	public void ShowOptionsGUI()
	{
		if( optionsGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			optionsGUI = (OptionsGUI)Instantiate( p_optionsGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			optionsGUI.transform.parent = transform;
			
			optionsGUI.Init();

			BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] ); 
		}
	}
	
	public void CloseOptionsGUI()
	{
		if( optionsGUI != null )
		{
			Destroy( optionsGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<OptionsGUI>();
		}
	}
	
	/// <summary>
	/// Only one OK popup exists at a time, so a request made while one is open is dropped together
	/// with its onOk callback.
	/// </summary>
	public void ShowPopupOkGUI( string text, System.Action onOk )
	{
		if( popupOkGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			popupOkGUI = (PopupOkGUI)Instantiate( p_popupOkGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			popupOkGUI.transform.parent = transform;
			
			popupOkGUI.Init( text, onOk );
			
			BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );  
		}
	}
	
	public void ClosePopupOkGUI()
	{
		if( popupOkGUI != null )
		{
			Destroy( popupOkGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<PopupOkGUI>();
		}
	}
	
	/// <summary>
	/// DisableGUI runs even when the screen is already open. OnCloseIAPScreenGUI is what re-enables
	/// the battle GUI, and it is separate from CloseIAPScreenGUI, so closing needs both calls.
	/// </summary>
	public void ShowIAPScreenGUI()
	{
		if( iapScreenGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			iapScreenGUI = (IAPScreenGUI)Instantiate( p_IAPScreenGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			iapScreenGUI.transform.parent = transform;
			
			iapScreenGUI.Init();

			BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );
			
			JFFAnalytics.Instance.ShowIAPScreenGUI();
		}
		
		((GUIBattle_AM)GetGUIStackManager()[0]).DisableGUI();
	}
	
	public void RefreshIAPScreen()
	{
		if( iapScreenGUI != null )
			iapScreenGUI.Refresh();
	}
	
	public void OnCloseIAPScreenGUI()
	{
		((GUIBattle_AM)GetGUIStackManager()[0]).EnableGUI();
	}
	
	public void CloseIAPScreenGUI()
	{
		if( iapScreenGUI != null )
		{
			Destroy( iapScreenGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<IAPScreenGUI>();
			
			JFFAnalytics.Instance.CloseIAPScreenGUI();
		}
	}
	
	public void ShowInboxGUI()
	{
		if( inboxGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			inboxGUI = (InboxGUI)Instantiate( p_InboxGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			inboxGUI.transform.parent = transform;
			
			inboxGUI.Init();
			
			BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );
		}
	}
	
	public void RefreshInboxGUI()
	{
		if( inboxGUI != null )
			inboxGUI.Refresh();
	}
	
	public void CloseInboxGUI()
	{
		if( inboxGUI != null )
		{
			Destroy( inboxGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<InboxGUI>();
		}
	}
	
	public void ShowSaveMePopupGUI( Character c, System.Action onRescue, System.Action onEndGame, Vector3 posOnGUI )
	{
		Vector3 pos = gameObject.transform.position;
		// Takes x and y from posOnGUI and z from the layer, bypassing ACTUAL_Z; its Init also sets
		// the position to posOnGUI.
		saveMePopupGUI = (SaveMePopupGUI)Instantiate( p_SaveMePopupGUI, new Vector3( posOnGUI.x, posOnGUI.y, pos.z ), Quaternion.Euler( Vector3.zero ) );
		saveMePopupGUI.transform.parent = transform;
		
		saveMePopupGUI.Init( c, onRescue, onEndGame, posOnGUI );
	}
	
	public void RefreshSaveMePopupGUI()
	{
		if( saveMePopupGUI != null )
			saveMePopupGUI.Refresh();
	}
	
	public void CloseSaveMePopupGUI()
	{
		if( saveMePopupGUI != null )
		{
			// The end-counter sound is a separately instantiated object, not a child of the popup,
			// so it is destroyed first; otherwise it would outlive the popup.
			saveMePopupGUI.DestroyEndCounter();
			Destroy( saveMePopupGUI.gameObject );
		}
	}
	
	public void ShowGiveCherryGUI()
	{
		if( giveCherryGUI == null )
		{
			// Placed at the layer's own position and parented to the layer's parent.
			// BackButtonManager receives this layer itself, not the first GUI on the stack.
			giveCherryGUI = (GiveCherryGUI)Instantiate( p_GiveCherryGUI , transform.position , new Quaternion());
			giveCherryGUI.transform.parent = transform.parent;
			
			giveCherryGUI.Init();
			
			BackButtonManager.Instance.AddGUI( this );
		}
	}
	
	public void CloseGiveCherryGUI()
	{
		if( giveCherryGUI != null )
		{
			Destroy( giveCherryGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<GiveCherryGUI>();
		}
	}
	
	public void ShowAboutGUI()
	{
		if( aboutGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			aboutGUI = (AboutGUI)Instantiate( p_AboutGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			aboutGUI.transform.parent = transform;
			
			aboutGUI.Init();
			
			BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );

			JFFAnalytics.Instance.ShowAboutGUI();
		}
	}
	
	public void CloseAboutGUI()
	{
		if( aboutGUI != null )
		{
			Destroy( aboutGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<AboutGUI>();
			
			JFFAnalytics.Instance.CloseAboutGUI();
		}
	}
	
	/// <summary>
	/// The tutorial id goes to Init. A request made while a tutorial is open is ignored, even when
	/// it carries a different id.
	/// </summary>
	public void ShowTutorialGUI( int tutId )
	{
		if( tutorialGUI == null )
		{
			Vector3 pos = gameObject.transform.position;
			
			tutorialGUI = (TutorialGUI)Instantiate( p_tutorialGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			tutorialGUI.transform.parent = transform;
			
			tutorialGUI.Init( tutId );
		}
	}
	
	public void TutorialGUIEnableStartButton()
	{
		if( tutorialGUI != null )
			tutorialGUI.EnableStartButton();
	}
	
	public void CloseTutorialGUI()
	{
		if( tutorialGUI != null )
		{
			Destroy( tutorialGUI.gameObject );
			
			// Closing the tutorial refreshes the central menu's buttons; the tutorial is never
			// added to BackButtonManager.
			CentralMenuInterface.Instance.RefreshGUIButtons();
		}
	}
	
	public void ShowQuitPopupGUI()
	{
		if( quitPopupGUI == null )
		{
			Vector3 pos = gameObject.transform.position;
			
			quitPopupGUI = (QuitPopupGUI)Instantiate( p_QuitPopupGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			quitPopupGUI.transform.parent = transform;
			
			quitPopupGUI.Init();
			
			BackButtonManager.Instance.AddGUI( (GUIBattle_AM)GetGUIStackManager()[0] );
		}
	}
	
	public void CloseQuitPopupGUI()
	{
		if( quitPopupGUI != null )
		{
			Destroy( quitPopupGUI.gameObject );
			BackButtonManager.Instance.RemoveTopGUIByClass<QuitPopupGUI>();
		}
	}
	
	/// <summary>
	/// The loading screen, control select and daily reward popups skip BackButtonManager, so their
	/// Close methods only destroy them.
	/// </summary>
	public void ShowIAPScreenLoadingGUI()
	{
		if( iapScreenLoadingGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			iapScreenLoadingGUI = (IAPScreenLoadingGUI)Instantiate( p_IAPScreenLoadingGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			iapScreenLoadingGUI.transform.parent = transform;
			
			iapScreenLoadingGUI.Init();
		}
	}
	
	public void CloseIAPScreenLoadingGUI()
	{
		if( iapScreenLoadingGUI != null )
		{
			Destroy( iapScreenLoadingGUI.gameObject );
		}
	}
	
	public void ShowControlSelectGUI()
	{
		if( controlSelectGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			controlSelectGUI = (ControlSelectGUI)Instantiate( p_ControlSelectGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			controlSelectGUI.transform.parent = transform;
			
			controlSelectGUI.Init();
		}

	}
	
	public void CloseControlSelectGUI()
	{
		if( controlSelectGUI != null )
		{
			Destroy( controlSelectGUI.gameObject );
		}
	}
	
	/// <summary>
	/// A reward request made while one is open is ignored, so its item and count are not shown.
	/// </summary>
	public void ShowDailyRewardGUI( Item.eID rewardItemId, int count )
	{
		if( dailyRewardGUI == null )
		{
			Vector3 pos = gameObject.transform.position;

			dailyRewardGUI = (DailyRewardGUI)Instantiate( p_DailyRewardGUI, new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
			dailyRewardGUI.transform.parent = transform;
			
			dailyRewardGUI.Init( rewardItemId, count );
		}

	}
	
	public void CloseDailyRewardGUI()
	{
		if( dailyRewardGUI != null )
		{
			Destroy( dailyRewardGUI.gameObject );
		}
	}
	
	public void ShowMapGUINewPacPopup( MapLevelGUI mlg )
	{
		if( mapGUINewPacPopup == null )
		{
			// Before the popup appears, a BOSS or GOAL level hands the reward pacman of the
			// episode's matching achievement to PacmanManager; other element types add nothing.
			if( mlg.elementType == LevelElement.eElementType.BOSS )
			{
				eAchievement achiID = AchievementController.GetBossAchievementIdByEpisodeId( mlg.levelSaveData.episodeId );
				AchievementConf selAch = AchievementController.GetAchievementConfById( achiID );
				PacmanManager.Instance.AddPacmanToManageById( selAch.rewardPacman );
			}

			if( mlg.elementType == LevelElement.eElementType.GOAL )
			{
				eAchievement achiID = AchievementController.GetGoalAchievementIdByEpisodeId( mlg.levelSaveData.episodeId );
				AchievementConf selAch = AchievementController.GetAchievementConfById( achiID );
				PacmanManager.Instance.AddPacmanToManageById( selAch.rewardPacman );
			}
			// Placed at the layer's position, not at a z from the counter.
			mapGUINewPacPopup = (MapGUINewPacPopup)Instantiate( p_MapGUINewPacPopup , transform.position , new Quaternion());
			mapGUINewPacPopup.transform.parent = transform;
			mapGUINewPacPopup.Init( mlg );
		}

	}
	
	/// <summary>
	/// Re-enables MapGUI input even when no popup was open.
	/// </summary>
	public void DestroyMapGUINewPacPopup()
	{
		if( mapGUINewPacPopup != null )
		{ 
			Destroy( mapGUINewPacPopup.gameObject );
			
		}
		((MapGUI)GetGUIStackManager()[0]).EnableInput();
	}
	
	public void ShowInternetReachWarning()
	{
		Vector3 pos = gameObject.transform.position;

		// Loaded from Resources and not stored, so nothing here closes it, and each call adds
		// another warning with a higher z.
		GUIInfo gui = (GUIInfo)Instantiate( Resources.Load( "_GUI/Prefabs/NoInternetConnectionWarning", typeof( GUIInfo ) ), new Vector3( pos.x, pos.y, ++ACTUAL_Z ), Quaternion.Euler( Vector3.zero ) );
		gui.transform.parent = transform;
	}
	
	/// <summary>
	/// Only the popups listed here are relocalized; an open OptionsGUI, InboxGUI or
	/// NotEnoughLifeGUI keeps its text.
	/// </summary>
	public void RefreshLocalization()
	{		
		if( popupOkGUI != null )
			popupOkGUI.RefreshLocalization();
		
		if( pauseGUI != null )
			pauseGUI.RefreshLocalization();
		
		if( iapScreenLoadingGUI != null )
			iapScreenLoadingGUI.RefreshLocalization();
		
		if( readyPopupGUI != null )
			readyPopupGUI.RefreshLocalization();
		
		if( aboutGUI != null )
			aboutGUI.RefreshLocalization();
		
		if( tutorialGUI != null )
			tutorialGUI.RefreshLocalization();
		
		if( missionInfoGUI != null )
			missionInfoGUI.RefreshLocalization();
		
		if( levelCompletedGUI != null )
			levelCompletedGUI.RefreshLocalization();
		
		if( iapScreenGUI != null )
			iapScreenGUI.RefreshLocalization();
		
		if( saveMePopupGUI != null )
			saveMePopupGUI.RefreshLocalization();
		
		if( giveCherryGUI != null )
			giveCherryGUI.RefreshLocalization();
		
		if( dailyRewardGUI != null )
			dailyRewardGUI.RefreshLocalization();
		
		if( quitPopupGUI != null )
			quitPopupGUI.RefreshLocalization();
		
		if( startGamePopupGUI != null )
			startGamePopupGUI.RefreshLocalization();
	}
	
}
