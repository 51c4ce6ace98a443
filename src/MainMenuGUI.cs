/*
 * Runs the main menu. Init fills the localized labels, wires the play and connect buttons, and
 * hides the more-games button. Play loads the map when the active episode is unlocked. On Android
 * it instead shows an exit popup when no offline backup exists and a save error is set. A locked
 * episode opens a coins message box when coins fall short of its cost, and otherwise the episode
 * popup. AboutMenu offers a rating prompt on iPhone to unrated players, and otherwise runs the
 * more-games action.
 */
using UnityEngine;
using System.Collections;

public class MainMenuGUI : GUIMenu 
{
	public PackedSprite ps_bgr;
	public SyncGUI		p_syncGUI;
	
	private SyncGUI syncGUI;
	private bool buttonsShowed = false;

	public void
	Init()
	{
		InitLabels();
		InitButtons();
	}
	
	private void InitLabels()
	{
		ui.Get<UILabel>("Button_Play_Outline").Text = LocalizationStore.Get("Key_0063");
		ui.Get<UILabel>("Button_Play_Text").Text = LocalizationStore.Get("Key_0063");

		ui.Get<UILabel>("Copyright_Header").Text = LocalizationStore.Get("Key_1678");
	}
	
	private void InitButtons()
	{
		UIButtonMessage	btn_play = ui.Get <UIButtonMessage>("Button_Play");
		btn_play.Input += OnBtn_Play_Input;
		
		UIButtonMessage btn_facebook_connect = ui.Get<UIButtonMessage>("Button_Facebook_Connect");
		btn_facebook_connect.Input += OnBtn_FacebookConnect_Input;		
		
		UIButtonMessage btn_more_games = ui.Get<UIButtonMessage>("Button_More_Games");
		// The more-games button is hidden, and its handler is not attached here.
		btn_more_games.IsVisible = false;
	}

	/// <summary>
	/// Clones a new SyncGUI on each call and shows the given state on it for 2.7 seconds.
	/// </summary>
	public void
	RefreshSyncGUI(SyncGUI.eType type)
	{
		// Each call clones a new display under the named parent without removing one still alive
		// from an earlier call.
		syncGUI = p_syncGUI.Clone <SyncGUI>(ui.Get<Transform>("MainMenu_SyncGUI"));
		syncGUI.Init();
		syncGUI.Refresh(type);
		Destroy(syncGUI.gameObject, 2.7f);
	}
	
	private void
	PositionThis()
	{
		Vector3 v3 = transform.localPosition;
		// Moves the menu one full projection width to the left of its parent.
		v3.x = -Projection.WIDTH;
		transform.localPosition = v3;
	}

	public void
	Refresh()
	{
		// Only flips buttonsShowed on the first call; later calls change nothing.
		if (!this.buttonsShowed) 
		{
			this.buttonsShowed = true;
		}
	}

	public void
	RefreshLocalization()
	{		
		InitLabels();
	}

	public void
	OnBackButton()
	{
		// Goes back to the popup shown before, handing over the main menu prefab.
		PersistentSingleton<GUIManager>.Instance.ShowPrevGUIPopup(PersistentSingleton<GUIManager>.Instance.p_MainMenuGUI);
	}
		
	private void
	OnBtn_Play_Input(ref POINTER_INFO ptr)
	{	
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && Time.timeScale > 0.0f) 
		{
			DataHolder.PlayButtonClickSound();
			
			if (DataHolder.Data.GetActiveEpisode().unlocked) 
			{
				if (Application.platform == RuntimePlatform.Android) 
				{
					if (!PersistentSingleton<BackFacade>.Instance.IsOfflineBackup.Value && PersistentSingleton<BackFacade>.Instance.IsSaveError.Value) 
					{ //if save wasn't loaded and result of save error, block user to play
						PersistentSingleton<GUIManager>.Instance.ShowAndroidExitPopup();
					} else {
						// Loading the map, on every platform, also requires SndFacade.isFinished
						// to be true; otherwise the press does nothing.
						if(SndFacade.isFinished == true)
					    { //if ok, load the map
					    	PersistentSingleton<GameController>.Instance.LoadMap();
						}
					} 
				} else {
					if(SndFacade.isFinished != false)
				    { //load the map
				    	PersistentSingleton<GameController>.Instance.LoadMap();
					}
				}
			}
			else 
			{
				Episode curEpisode = DataHolder.Data.GetActiveEpisode();
				bool canUnlockEpisode = DataHolder.Data.CanUnlockEpisode();

				string byCoinsMsg = LocalizationStore.Get("Key_1485");
				// Too few coins shows the short message box and returns. Its first choice opens
				// the store, and only while SndFacade.isFinished is true.
				if (DataHolder.Data.coins < curEpisode.cost)
				{
					GUIMessageBoxShort msg = PersistentSingleton<GUIManager>.Instance.p_MessageBoxShort.Clone<GUIMessageBoxShort>();
				
					msg.Init(PersistentSingleton<GUIManager>.Instance.p_MainMenuGUI, LocalizationStore.Get("Key_1484"), byCoinsMsg, LocalizationStore.Get("Key_1126"), "MoreCoins", "Done", "RATE");
				
					msg.result.AddListener (delegate { 
						
						if(SndFacade.isFinished == true)
						{	
							switch (msg.msgBoxResult) {
							case  GUIMessageBoxShort.MessageBoxResult.FIRST :
								PersistentSingleton<GUIManager>.Instance.ShowGUIPopup(PersistentSingleton<GUIManager>.Instance.p_StoreGUI);
								break;
							default :
								break;
							}
						}
					});
				
					PersistentSingleton<GUIManager>.Instance.ShowGUIPopup(msg);
					return;
				}


				PersistentSingleton<GUIManager>.Instance.ShowGUIPopup(PersistentSingleton<GUIManager>.Instance.p_EpisodeGUI); 
			}
		}
	}
	
	private void
	OnBtn_FacebookConnect_Input(ref POINTER_INFO ptr)
	{	
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && Time.timeScale > 0.0f) 
		{
			PersistentSingleton<GUIManager>.Instance.ShowGUIPopup(PersistentSingleton<GUIManager>.Instance.p_MainMenuFacebookGUI);
		}
	}	

	private void OnBtn_MoreGames_Input(ref POINTER_INFO ptr)
	{	
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && Time.timeScale > 0.0f) 
		{
			#region About Menu
			// Stops any running AboutMenu before starting a new one, so only one runs at a time.
			StopCoroutine("AboutMenu");
			
			StartCoroutine("AboutMenu");
			#endregion
		}
	}
	#region AboutMenu
	IEnumerator AboutMenu()
	{
		bool isIOSpopupShown = false;
		// Only on iPhone, and only for a player who has not rated, a rating box is built. Its
		// first choice opens the rating links, sets IsRated and saves remotely. The box is shown
		// only while SndFacade.isFinished is true.
		if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			if(DataHolder.Data.IsRated == false)
			{
				GUIMessageBoxShort msg = PersistentSingleton<GUIManager>.Instance.p_MessageBoxShort.Clone<GUIMessageBoxShort>();

				msg.Init(PersistentSingleton<GUIManager>.Instance.p_MainMenuGUI, LocalizationStore.Get("Key_1124"), LocalizationStore.Get("Key_1125"), LocalizationStore.Get("Key_1126"), "Rate Pac-Man", "Next Time", "RATE");

				msg.result.AddListener (delegate { 

					if(SndFacade.isFinished == true)
					{	
						switch (msg.msgBoxResult) 
						{
						case  GUIMessageBoxShort.MessageBoxResult.FIRST :
							Application.OpenURL("itms-apps://itunes.com/apps/sampledeveloper "); //hack to avoid market redirection
							ExternalActivityManager.Instance.OpenURL("http://rating.example/app/rate_app_event.php?bundle_id=com.example.arcadegame");
							DataHolder.Data.IsRated = true;
							DataProvider.Get().RemoteSave (DataHolder.Data);
							break;
						default :
							break;
						}
					}
				});
				
				if(SndFacade.isFinished == true)
				{	
					PersistentSingleton<GUIManager>.Instance.ShowGUIPopup(msg);
					isIOSpopupShown = true;
				}
			}
		}
		
		// When no rating box was shown, the more-games action runs, again only while
		// SndFacade.isFinished is true.
		if (isIOSpopupShown == false) 
		{
			if(SndFacade.isFinished == true)
			{	
				SchemeFacade.Instance.MoreGameAction ("MineRio");
			}
		}
		yield return null;
	}
	#endregion
}
