using UnityEngine;

/// <summary>
/// A button of a GUI that hands its pointer input to the handlers bound to it.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public bool IsVisible = true;

	public event EZInputDelegate Input;

	/// <summary>
	/// Hands a pointer event to the button's handlers.
	/// </summary>
	public void OnInput( ref POINTER_INFO ptr )
	{
		if( Input != null )
			Input( ref ptr );
	} // end OnInput()
}
