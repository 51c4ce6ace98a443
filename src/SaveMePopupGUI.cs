/*
 * Shows a timed offer to revive a character. Init positions the popup, stores the character and
 * both callbacks, builds the end-game and rescue buttons with input already on, fades in and plays
 * its own copy of the end-counter sound. Each frame, Update slows the game, scrolls the timer
 * texture and, once the elapsed time reaches 5, fakes an end-game tap. Rescue pays off when the
 * player's cherries reach the revival cost; otherwise it asks for the offer again.
 */
using UnityEngine;

public class SaveMePopupGUI : GUIPopup
{
	
	public GameObject go_szamlalo;
	public GameObject go_bgr;
	public Material timerMat;
	public GameObject background;
	
	Character		_character;
	System.Action	_onRescue;
	System.Action	_onEndGame;
	AudioSource		audio_endcounter;
	float			_elapsedTime;
	bool			_isFirstCherry = true;
	float			texOffsetY;
	bool			isInputEnabled { get { return _inputEnabled; } set { _inputEnabled = value; } }
	
	bool			_isEnded = false;
	
	public void SetEnded()
	{
		_isEnded = true;
	}

	public void Init( Character c, System.Action onRescue, System.Action onEndGame, Vector3 posOnGUI )
	{
		transform.position = posOnGUI;
		_character		= c;
		_onRescue		= onRescue;
		_onEndGame		= onEndGame;
		_elapsedTime	= 0.0f;
		_isFirstCherry = true;
		
		timerMat.mainTextureOffset = new Vector2( 0,0 );
			
		GameObject o = (GameObject)Instantiate( go_bgr, new Vector3( 21.6f,327.9101f,-0.1f), new Quaternion(0,0,0,0));
		o.transform.parent = gameObject.transform;
		
		InitLabels();
		InitButtons();
		
		StartCoroutine( FadeIn( "popup_savemepopap_anim_01",  "popup_savemepopap_anim_03" ) );
		
		// Each offer plays its own copy of the SoundManager's end counter, which closing destroys.
		audio_endcounter = (AudioSource)Instantiate( GameObject.FindGameObjectWithTag( "SoundManager" ).transform.Find( "endCounter" ).GetComponent( "AudioSource" ) );
		audio_endcounter.Play();
	}
	
	protected override void Update()
	{
		base.Update();
		// Time.timeScale is set every frame while the offer is up. Because Time.deltaTime is
		// scaled by it, the 5.0 limit takes about 5 / 0.05 = 100 real seconds.
		Time.timeScale = 0.05f;
		// The offset shrinks by 0.004 per frame, so the scroll follows the frame rate: at 60
		// frames a second that is 0.24 per second.
		texOffsetY-=0.004f ;
	    timerMat.mainTextureOffset = new Vector2(0, texOffsetY);
		_elapsedTime += Time.deltaTime;
		if( 5.0f <= _elapsedTime )
		{
			// After the limit this forced tap repeats every frame, but FadeOut clears input as
			// soon as it starts, so later calls return early.
			POINTER_INFO ptr = new POINTER_INFO() { evt = POINTER_INFO.INPUT_EVENT.TAP };
			OnBtn_EndGame_Input( ref ptr );
		}
	}
	
	void InitLabels()
	{
	}
	
	void InitButtons()
	{
		Rect rct 	= ps_bg.GetLocalRect();
		float offsetY	= Constant.ScreenBottomYGap + GUIBattle_AM.BTN_SIZE12.y*0.5f;
		float offsetX	= GUIBattle_AM.BOFS_X + GUIBattle_AM.BTN_SIZE12.x*0.5f;
		
		btn_endGame = CreateTextButton( "Btn_EndGame", "backbtn_off", "backbtn_on", "", new Vector3( rct.x+offsetX, rct.y+offsetY*0.5f, ps_bg.transform.localPosition.z-0.1f ), OnBtn_EndGame_Input );
		btn_rescue = CreateTextButton( "Btn_Rescue", "savebtn_off", "savebtn_on", "", new Vector3( rct.xMax-offsetX, rct.y+offsetY*0.5f, ps_bg.transform.localPosition.z-0.1f ), OnBtn_Rescue_Input );
		
		Refresh();
		
		// Input is on before FadeIn finishes, so the buttons work during the appear clips.
		EnableInput();
	}
	
	public void Refresh()
	{
		if( _character != null )
		{
			( ( IAP_CherryButton ) btn_rescue ).cherryCount = GUIBattle_AM.GetRevivalCost( _character );
			( ( IAP_CherryButton ) btn_rescue ).Refresh();
		}
	}
	
	public void DestroyEndCounter()
	{
		Destroy( audio_endcounter.gameObject );
	}
	
	void OnBtn_EndGame_Input( ref POINTER_INFO ptr )
	{
		if( ! isInputEnabled )
			return;
		
		switch( ptr.evt )
		{
		case POINTER_INFO.INPUT_EVENT.TAP:
			if( btn_endGame.state != Button.eState.LOCKED )
					StartCoroutine( FadeOut( null, "popup_savemepopap_anim_02", delegate() { isInputEnabled = false; _onEndGame(); } ) );
			break;
		}
	}
	
	void OnBtn_Rescue_Input( ref POINTER_INFO ptr )
	{
		if( ! isInputEnabled )
			return;
		
		switch( ptr.evt )
		{
		case POINTER_INFO.INPUT_EVENT.TAP:
			if( CloudSaveController.GetPlayerNetworkData().saveData.cherry >= GUIBattle_AM.GetRevivalCost( _character ) && btn_rescue.state != Button.eState.LOCKED )
				StartCoroutine( FadeOut( null, "popup_savemepopap_anim_01", delegate() { isInputEnabled = false; _onRescue(); } ) );
			else if( btn_rescue.state != Button.eState.LOCKED )
			{
				// With too few cherries, the offer is reopened through the first GUI on the stack
				// at a fixed position with the same callbacks, unless SetEnded was called.
				if( !_isEnded ) ((GUIBattle_AM)GetGUIStackManager()[0]).ShowSaveMePopupGUI( _character, _onRescue, _onEndGame, new Vector3( 510f, 354f, 0f) ); 
			}
			break;
		}
	}
}
