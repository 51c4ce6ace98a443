using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the menu screens and popups one at a time and goes back through the ones shown before.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public MainMenuGUI p_MainMenuGUI;
	public GUIPopup p_MainMenuFacebookGUI;
	public GUIPopup p_StoreGUI;
	public GUIPopup p_EpisodeGUI;
	public GUIPopup p_AndroidExitGUI;
	public GUIMessageBoxShort p_MessageBoxShort;
	public GameObject deadScreen;
	public bool lifesGUIWasActive;

	GUIPopup current;
	List<GUIPopup> previous = new List<GUIPopup>();

	public GUIPopup GetCurrentGUIPopup()
	{
		return current;
	} // end GetCurrentGUIPopup()

	/// <summary>
	/// Shows a GUI (a prefab is cloned first) and hides the one shown before, which the back
	/// button returns to.
	/// </summary>
	public void ShowGUIPopup( GUIPopup popup )
	{
		if( current != null )
		{
			current.gameObject.SetActive( false );
			previous.Add( current );
		}
		current = popup.gameObject.activeInHierarchy ? popup : popup.Clone<GUIPopup>( transform );
		current.gameObject.SetActive( true );
	} // end ShowGUIPopup()

	/// <summary>
	/// Closes the current GUI and shows the one before it, or the given menu, set up, when there is
	/// none.
	/// </summary>
	public void ShowPrevGUIPopup( MainMenuGUI fallback )
	{
		if( current != null )
			Destroy( current.gameObject );
		current = null;
		if( previous.Count == 0 )
		{
			ShowGUIPopup( fallback );
			( (MainMenuGUI)current ).Init();
			return;
		}
		current = previous[previous.Count - 1];
		previous.RemoveAt( previous.Count - 1 );
		current.gameObject.SetActive( true );
	} // end ShowPrevGUIPopup()

	public void SetLifesGUIWasActive( bool wasActive )
	{
		lifesGUIWasActive = wasActive;
	} // end SetLifesGUIWasActive()

	public void ShowAndroidExitPopup()
	{
		ShowGUIPopup( p_AndroidExitGUI );
	} // end ShowAndroidExitPopup()
}
