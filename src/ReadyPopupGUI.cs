/*
 * Shows the ready popup with one appear clip through FadeIn. Label and control setup are empty, so
 * only the fade and input enabling run.
 */
using UnityEngine;

public class ReadyPopupGUI : GUIPopup
{
	
	public GameObject	go_control_tilt;
	public GameObject	go_control_touch1;
	public GameObject	go_control_touch2;
	public GameObject	go_control_touch3;
	public GameObject go_anim_comps;
	
	public void Init()
	{
		InitLabels();
		InitControlComps();
		
		StartCoroutine( FadeIn( "popup_anim_01",null ) );
	}
	
	void InitLabels()
	{
	}
	
	void InitControlComps()
	{
	}
}
