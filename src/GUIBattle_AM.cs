using UnityEngine;

/// <summary>
/// The in-game GUI, at the bottom of the GUI stack while a level is played; it opens and closes
/// the level's popups on the popup layer.
/// </summary>
public class GUIBattle_AM : GUIMenu
{
	/// <summary>
	/// Size of the small popup buttons and their distance from the popup's side.
	/// </summary>
	public static Vector2 BTN_SIZE12 = new Vector2( 128.0f, 64.0f );
	public static float BOFS_X = 16.0f;

	/// <summary>
	/// Cherries a rescue costs.
	/// </summary>
	public const int REVIVAL_COST = 5;

	public PopupLayer popupLayer;

	void Awake()
	{
		GetGUIStackManager().Insert( 0, this );
	}

	public static int GetRevivalCost( Character c )
	{
		return REVIVAL_COST;
	} // end GetRevivalCost()

	public void EnableGUI()
	{
		_inputEnabled = true;
	} // end EnableGUI()

	public void DisableGUI()
	{
		_inputEnabled = false;
	} // end DisableGUI()

	public void ClosePauseGUI()
	{
		popupLayer.ClosePauseGUI();
	} // end ClosePauseGUI()

	public void ShowOptionsGUI()
	{
		popupLayer.ShowOptionsGUI();
	} // end ShowOptionsGUI()

	public void ShowPopupOkGUI( string text, System.Action onOk )
	{
		popupLayer.ShowPopupOkGUI( text, onOk );
	} // end ShowPopupOkGUI()

	public void ShowSaveMePopupGUI( Character c, System.Action onRescue, System.Action onEndGame, Vector3 posOnGUI )
	{
		popupLayer.ShowSaveMePopupGUI( c, onRescue, onEndGame, posOnGUI );
	} // end ShowSaveMePopupGUI()
}
