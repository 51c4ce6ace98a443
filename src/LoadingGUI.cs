/*
 * Popup holding a background sprite. Its Init is empty.
 */
using UnityEngine;

public class LoadingGUI : GUIPopup 
{
	public			PackedSprite ps_bgr;
		
	public void
	Init()
	{
	}
}
