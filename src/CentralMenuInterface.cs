using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menu's central buttons, enabled again when a tutorial closes.
/// </summary>
public class CentralMenuInterface : MonoBehaviour
{
	public static CentralMenuInterface Instance;

	public List<Button> buttons = new List<Button>();

	void Awake()
	{
		Instance = this;
	}

	public void RefreshGUIButtons()
	{
		foreach( Button button in buttons )
			button.SetState( Button.eState.OFF );
	} // end RefreshGUIButtons()
}
