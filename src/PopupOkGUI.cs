/*
 * Shows a one-button message. Init stores the text and the caller's onOk, creates the OK button
 * and fades in, which turns input on after both clips. A tap with input on fades out with the same
 * clips and then runs onOk. FadeOut does not destroy the popup; PopupLayer.ClosePopupOkGUI does.
 */
using UnityEngine;

public class PopupOkGUI : GUIPopup
{
	
	public GameObject	go_anim_comps;
	public PackedSprite	ps_middle;
	
	string				_text;
	System.Action		_onOk;

	
	public void Init( string text, System.Action onOk )
	{
		_text = text;
		_onOk = onOk;
		
		InitLabels();
		InitButtons();
		
		StartCoroutine( FadeIn( "popup_anim_02", "popup_anim_06" ) );
	}
	
	void InitLabels()
	{
	}
	
	void InitButtons()
	{
		CreateTextButton( "Btn_Ok", "ok_off", "ok_on", "", new Vector3( 0.0f, -110.0f, ps_bg.transform.localPosition.z-0.1f ), OnBtn_Ok_Input );
	}
	
	void OnBtn_Ok_Input( ref POINTER_INFO ptr )
	{
		if( btn_ok.state == Button.eState.LOCKED )
			return;
		
		switch( ptr.evt )
		{
		case POINTER_INFO.INPUT_EVENT.RELEASE:
			if( Mathf.Abs( ptr.startPos.x-ptr.pos.x ) < 20.0f && Mathf.Abs( ptr.startPos.y-ptr.pos.y ) < 20.0f )
				btn_ok.SetState( Button.eState.OFF );
			else
				btn_ok.SetState( Button.eState.OFF );
			
			break;
		case POINTER_INFO.INPUT_EVENT.TAP:
			{
				// FadeOut clears input at once, so repeated taps during the fade start nothing.
				if( _inputEnabled )
					StartCoroutine( FadeOut( "popup_anim_02", "popup_anim_06", delegate() { _onOk(); } ) );
			}
				break;
		}
	}
}
