using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every GUI screen and popup: looks up its parts by name, builds its buttons and labels,
/// localizes its text and keeps the stack of GUIs on screen (the bottom one handles the popups).
/// </summary>
public class GUILayer : MonoBehaviour
{
	public enum eType
	{
		quit
	}

	static List<GUILayer> guiStack = new List<GUILayer>();

	/// <summary>
	/// Background sprite of the popup; buttons are placed in front of it.
	/// </summary>
	public PackedSprite ps_bg;
	public GameObject caption_outline;
	public float btnPosX;

	protected Button btn_close;
	protected Button btn_restart;
	protected Button btn_options;
	protected Button btn_end;
	protected Button btn_ok;
	protected Button btn_endGame;
	protected Button btn_rescue;

	protected TextMesh lbl_caption;
	protected TextMesh lbl_tasks;

	List<TextMesh> labels = new List<TextMesh>();

	/// <summary>
	/// Listeners run when the GUI has its result (a button chose it).
	/// </summary>
	public UnityEvent result = new UnityEvent();

	/// <summary>
	/// The GUIs on screen, the first one at the bottom.
	/// </summary>
	public static List<GUILayer> GetGUIStackManager()
	{
		return guiStack;
	} // end GetGUIStackManager()

	protected GUILayer ui
	{
		get { return this; }
	}

	/// <summary>
	/// The component T of the part with this name, anywhere under this GUI.
	/// </summary>
	public T Get<T>( string name ) where T : Component
	{
		foreach( Transform t in GetComponentsInChildren<Transform>( true ) )
			if( t.name == name && t.GetComponent<T>() != null )
				return t.GetComponent<T>();
		return null;
	} // end Get()

	protected virtual void Update()
	{
	} // end Update()

	protected virtual void OnDestroy()
	{
		guiStack.Remove( this );
	} // end OnDestroy()

	/// <summary>
	/// Text for a resource id from the text table.
	/// </summary>
	protected string _( string id )
	{
		return LocalizationStore.Get( id );
	} // end _()

	/// <summary>
	/// Sets every label that has a text id to its text in the current language.
	/// </summary>
	public void RefreshLocalization()
	{
		foreach( UILabel label in GetComponentsInChildren<UILabel>( true ) )
			if( !string.IsNullOrEmpty( label.textId ) )
				label.Text = LocalizationStore.Get( label.textId );
	} // end RefreshLocalization()

	protected void GenericLocalizeFontPacks()
	{
		RefreshLocalization();
	} // end GenericLocalizeFontPacks()

	/// <summary>
	/// Hands the GUI's result to its listeners.
	/// </summary>
	protected void HandleGUIManager()
	{
		result.Invoke();
	} // end HandleGUIManager()

	/// <summary>
	/// Default listener of the result: the GUI manager goes back to the previous GUI.
	/// </summary>
	protected void OnResult()
	{
		PersistentSingleton<GUIManager>.Instance.ShowPrevGUIPopup( PersistentSingleton<GUIManager>.Instance.p_MainMenuGUI );
	} // end OnResult()

	/// <summary>
	/// The button part of that name (the prefab's, or a new one), placed at pos and bound to
	/// onInput. It is also kept in the btn_ field of the same name ("Btn_Ok" in btn_ok).
	/// </summary>
	protected Button CreateTextButton( string name, string spriteOff, string spriteOn, string spriteText, Vector3 pos, EZInputDelegate onInput )
	{
		Button button = Get<Button>( name );
		if( button == null )
		{
			button = new GameObject( name ).AddComponent<Button>();
			button.transform.parent = transform;
		}
		button.transform.localPosition = pos;
		button.Input += onInput;

		string field = "btn_" + char.ToLower( name[4] ) + name.Substring( 5 );
		System.Reflection.FieldInfo info = typeof( GUILayer ).GetField( field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
		if( info != null )
			info.SetValue( this, button );
		return button;
	} // end CreateTextButton()

	protected Button CreateCloseButton( string name, string spriteOff, string spriteOn, Vector3 pos, EZInputDelegate onInput )
	{
		return CreateTextButton( name, spriteOff, spriteOn, null, pos, onInput );
	} // end CreateCloseButton()

	protected TextMesh CreateLabel( string text, Vector3 pos, int fontSize, TextAnchor anchor, Color color, string font, bool wrap, bool outline, string parentName )
	{
		TextMesh label = new GameObject( "Label" ).AddComponent<TextMesh>();
		Transform parent = Get<Transform>( parentName );
		label.transform.parent = parent != null ? parent : transform;
		label.transform.localPosition = pos;
		label.text = text;
		label.fontSize = fontSize;
		label.anchor = anchor;
		label.color = color;
		labels.Add( label );
		return label;
	} // end CreateLabel()

	/// <summary>
	/// A label with the texts of two ids, one line each, in the current language.
	/// </summary>
	protected TextMesh CreateResLabel( GameObject outline, string id1, string id2, Vector3 pos, int fontSize, TextAnchor anchor, bool wrap, Color color, string font, bool bold )
	{
		return CreateLabel( _( id1 ) + "\n" + _( id2 ), pos, fontSize, anchor, color, font, wrap, outline != null, null );
	} // end CreateResLabel()

	protected void DestroyLabelsAll()
	{
		foreach( TextMesh label in labels )
			if( label != null )
				Destroy( label.gameObject );
		labels.Clear();
	} // end DestroyLabelsAll()

	/// <summary>
	/// Fills the star progress bar up to the stars reached, one star a tenth of a second.
	/// </summary>
	protected IEnumerator ToggleRefreshGreenBar( int stars )
	{
		PackedSprite bar = Get<PackedSprite>( "GreenBar" );
		for( int i = 0; i <= stars && bar != null; i++ )
		{
			bar.SetFrame( i );
			yield return new WaitForSeconds( 0.1f );
		}
	} // end ToggleRefreshGreenBar()

	/// <summary>
	/// Shows a list item's renderers a frame after it was added, once the list has placed it.
	/// </summary>
	protected IEnumerator RendererYield( Component item )
	{
		yield return null;
		if( item != null )
			foreach( Renderer r in item.GetComponentsInChildren<Renderer>( true ) )
				r.enabled = true;
	} // end RendererYield()
}
