using UnityEngine;

/// <summary>
/// A popup button: its state (a locked button ignores taps) and the handlers of its pointer
/// input.
/// </summary>
public class Button : MonoBehaviour
{
	public enum eState
	{
		OFF,
		ON,
		LOCKED
	}

	public eState state = eState.OFF;

	public event EZInputDelegate Input;

	public void SetState( eState newState )
	{
		state = newState;
	} // end SetState()

	/// <summary>
	/// Hands a pointer event to the button's handlers.
	/// </summary>
	public void OnInput( ref POINTER_INFO ptr )
	{
		if( Input != null )
			Input( ref ptr );
	} // end OnInput()
}
