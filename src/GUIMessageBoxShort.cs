/*
 * Init fills the popup's labels and subscribes a handler to each of its three buttons. A button's
 * release then records its choice through Choose and passes control to HandleGUIManager.
 */
using UnityEngine;

/// <summary>
/// A short message box with up to three buttons; its result listeners learn which was chosen.
/// </summary>
public class GUIMessageBoxShort : GUIPopup
{
	public enum MessageBoxResult
	{
		NONE,
		FIRST,
		SECOND,
		THIRD
	}

	/// <summary>
	/// Stays NONE until the first release; Choose ignores every later one, so the result never
	/// changes once set.
	/// </summary>
	public MessageBoxResult msgBoxResult = MessageBoxResult.NONE;

	GUIPopup _owner;

	public void Init( GUIPopup owner, string title, string text, string subText, string first, string second, string third )
	{
		_owner = owner;
		SetText( "Title", title );
		SetText( "Text", text );
		SetText( "SubText", subText );
		SetButton( "Button_First", first, OnBtn_First_Input );
		SetButton( "Button_Second", second, OnBtn_Second_Input );
		SetButton( "Button_Third", third, OnBtn_Third_Input );
	}

	void SetText( string part, string text )
	{
		UILabel label = ui.Get<UILabel>( part );
		if( label != null )
			label.Text = text;
	}

	void SetButton( string part, string text, EZInputDelegate onInput )
	{
		// A button's caption lives in a label named after the button plus _Text, such as
		// Button_First_Text.
		SetText( part + "_Text", text );
		UIButtonMessage button = ui.Get<UIButtonMessage>( part );
		if( button != null )
			button.Input += onInput;
	}

	void Choose( ref POINTER_INFO ptr, MessageBoxResult choice )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && msgBoxResult == MessageBoxResult.NONE )
		{
			msgBoxResult = choice;
			// The result is set before HandleGUIManager runs, so it can already be read there.
			HandleGUIManager();
		}
	}

	void OnBtn_First_Input( ref POINTER_INFO ptr ) { Choose( ref ptr, MessageBoxResult.FIRST ); }
	void OnBtn_Second_Input( ref POINTER_INFO ptr ) { Choose( ref ptr, MessageBoxResult.SECOND ); }
	void OnBtn_Third_Input( ref POINTER_INFO ptr ) { Choose( ref ptr, MessageBoxResult.THIRD ); }
}
