/*
 * A component that tags its object with one of five camera layer kinds, chosen in the inspector.
 */
using UnityEngine;

public class CameraLayer : MonoBehaviour {
	
	public enum eType
	{
		gui_button,
		gui_belowbutton,
		gui_normal,
		gui_far,
		ingame_bg
	}	
	
	public eType type;
	private float distance;
	
	void Start () {
    }
}
