/*
 * Shows the in-battle pause menu. Init stores the level's save data, sets the three star meters
 * from its star count, picks the task icons by month and builds the close, restart, options and
 * end buttons. It then starts FadeIn, which turns input on only after both appear clips finish.
 * Each button handler ignores locked buttons and non-tap events, and acts only while input is on.
 * Close, options and end go through the first GUI on the stack; restart goes straight to the level
 * ender.
 */
using UnityEngine;

public class PauseGUI : GUIPopup
{
	
	public GameObject	go_anim_comps;
	public GameObject	go_star_comp_1;
	public GameObject	go_star_comp_2;
	public GameObject	go_star_comp_3;
	public PackedSprite	ps_star_1;
	public PackedSprite	ps_star_2;
	public PackedSprite	ps_star_3;
	public PackedSprite	panel_1;
	public PackedSprite	panel_2;
	public PackedSprite	panel_3;
	public MeshRenderer	task2Icon;
	public MeshRenderer	task3Icon;
	public PackedSprite	ps_middle;
	
	LevelSaveData		_levelSaveData;
	
	//Animation
	bool				_isFirstCompAnim	= true;

	
	public void Init( LevelSaveData lsd )
	{
		_levelSaveData	= lsd;
		
		InitLabels();
		InitButtons();
		
		StartCoroutine( FadeIn( "popup_anim_03", "popup_anim_04" ) );
	}
	
	void InitLabels()
	{
		//5 STARS
		Animation anim_star_comp = go_star_comp_1.GetComponent<Animation>();
		// Speed 0 freezes the clip so Sample shows one fixed pose, and the time maps the star
		// count onto it: 3 stars gives 1 - 3/5 = 0.4, 5 stars gives 0 and 0 stars gives 1. All
		// three meters get the same time.
		anim_star_comp["ready_popup_rot"].speed = 0.0f;		
		anim_star_comp["ready_popup_rot"].time = 1.0f-((_levelSaveData.stars)/5.0f);	 
		anim_star_comp.Sample();
		
		Animation anim_star_comp2 = go_star_comp_2.GetComponent<Animation>();
		anim_star_comp2["ready_popup_rot"].speed = 0.0f;		
		anim_star_comp2["ready_popup_rot"].time = 1.0f-((_levelSaveData.stars)/5.0f);	 
		anim_star_comp2.Sample();
		
		Animation anim_star_comp3 = go_star_comp_3.GetComponent<Animation>();
		anim_star_comp3["ready_popup_rot"].speed = 0.0f;		
		anim_star_comp3["ready_popup_rot"].time = 1.0f-((_levelSaveData.stars)/5.0f);	 
		anim_star_comp3.Sample();
		
		//SWAP
		System.DateTime dt = System.DateTime.Now;
	    // From April to June the keys get the month number appended, so May looks up IDS_CHEESE5
	    // and IDS_CHERRY5; other months use the plain keys. Setting sharedMaterial changes every
	    // renderer that shares that material, not just these icons.
	    if( 4<=dt.Month && dt.Month<=6 )
		{
			task2Icon.sharedMaterial.mainTexture = ((Texture2D)Resources.Load( _("IDS_CHEESE"+dt.Month), typeof(Texture2D)));
			task3Icon.sharedMaterial.mainTexture = ((Texture2D)Resources.Load( _("IDS_CHERRY"+dt.Month), typeof(Texture2D)));
		}
		else
		{
			task2Icon.sharedMaterial.mainTexture = ((Texture2D)Resources.Load( _("IDS_CHEESE"), typeof(Texture2D)));
			task3Icon.sharedMaterial.mainTexture = ((Texture2D)Resources.Load( _("IDS_CHERRY"), typeof(Texture2D)));
		}
		
		StartCoroutine( ToggleRefreshGreenBar( _levelSaveData.stars ) );
	}
	
	void InitButtons()
	{
		// Each button is made only while its field is still null, so a second call creates no
		// duplicates. All buttons sit at btnPosX, 0.1 off the background's local z, and differ
		// only in y.
		if( btn_close == null )
			CreateCloseButton( "Btn_Close", "ready_off", "ready_on", new Vector3( btnPosX, -0.3168583f, ps_bg.transform.localPosition.z-0.1f ), OnBtn_Close_Input );
		
		if( btn_restart == null )
			CreateTextButton( "Btn_Restart", "replay_off", "replay_on", "emptyButton_on", new Vector3( btnPosX, -69.0812f, ps_bg.transform.localPosition.z-0.1f ), OnBtn_Restart_Input );
		
		if( btn_options == null )
			CreateTextButton( "Btn_Options", "options_off", "options_on", "emptyButton_on", new Vector3( btnPosX, 52.52458f, ps_bg.transform.localPosition.z-0.1f ), OnBtn_Options_Input );
			
		if( btn_end == null )
			CreateTextButton( "Btn_End", "end_game_off", "end_game_on", "emptyButton_on", new Vector3( btnPosX, 173.9436f, ps_bg.transform.localPosition.z-0.1f ), OnBtn_End_Input );		
	}
	
	void PositionThis()
	{
		ps_middle.LayoutAndCenterToPositionAndYPos( Constant.CENTER_X, Constant.SPRITE_TOP-5.0f );
	}
	
	public void RefreshLocalization()
	{
		// Old labels are destroyed first so repeated calls do not stack copies. The tasks label
		// lands at origin plus its offset, (-143, 288, 0), and is given a dark blue colour.
		DestroyLabelsAll();

	    Vector3 origin = new Vector3( 0.0f, 340.0f, 0.0f );
		
		lbl_caption = CreateResLabel( caption_outline, "IDS_PAUSEGUI_CAPTION1", "IDS_PAUSEGUI_CAPTION2", origin, 38, TextAnchor.UpperCenter, false, Color.white, Nanost.FONT_BOLD_CUSTOM, true );
		lbl_caption.transform.parent = transform;
		
		lbl_tasks = CreateLabel( "", origin+new Vector3( -143.0f, -52.0f, 0.0f ), 32, TextAnchor.UpperLeft, Color.white, Nanost.FONT_BOLD_CUSTOM, false, true, "Labels" );
		lbl_tasks.color = new Color( 0.0f, 31.0f/255.0f, 79.0f/255.0f, 1.0f );
		
		GenericLocalizeFontPacks();
	}
	
	
	void OnBtn_Close_Input( ref POINTER_INFO ptr )
		{
			if( btn_close.state == Button.eState.LOCKED )
				return;
			
			// Only TAP acts, and only after FadeIn has enabled input or
			// PopupLayer.PauseGUI_SetInputEnabled has set the flag.
			switch( ptr.evt )
			{
			case POINTER_INFO.INPUT_EVENT.TAP:
				{
					if( _inputEnabled )
						((GUIBattle_AM)GetGUIStackManager()[0]).ClosePauseGUI();
				}
				break;
			}
		}
		
		void OnBtn_Options_Input( ref POINTER_INFO ptr )
		{
			if( btn_options.state == Button.eState.LOCKED )
				return;
			
			switch( ptr.evt )
			{
			case POINTER_INFO.INPUT_EVENT.TAP:
				{
					if( _inputEnabled )
						((GUIBattle_AM)GetGUIStackManager()[0]).ShowOptionsGUI();
				}
				break;
			}
		}
		
		void OnBtn_End_Input( ref POINTER_INFO ptr )
		{
			if( btn_end.state == Button.eState.LOCKED )
				return;
			
			switch( ptr.evt )
			{
			case POINTER_INFO.INPUT_EVENT.TAP:
				{
					// Tapping End only opens a confirmation; FailLevel runs when that popup's OK
					// fires.
					if( _inputEnabled )
						((GUIBattle_AM)GetGUIStackManager()[0]).ShowPopupOkGUI( _("IDS_END_REPORT"), delegate() { LevelEnder_AB.Instance.FailLevel(); } );
				}
				break;
			}
		}
		
		void OnBtn_Restart_Input( ref POINTER_INFO ptr )
		{
			if( btn_restart.state == Button.eState.LOCKED )
				return;
			
			switch( ptr.evt )
			{
			case POINTER_INFO.INPUT_EVENT.TAP:
				{
					if( _inputEnabled )
					{
						// The flag is set before the reload so it is already true when
						// FailAndReloadLevel runs.
						GameGlobals.IsSkipMap = true;
						LevelEnder_AB.Instance.FailAndReloadLevel();
					}
				}
				break;
			}
		}
}
