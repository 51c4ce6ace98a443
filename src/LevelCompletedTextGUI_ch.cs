/*
 * Forwards each trigger entry to a single registered callback as (this object, other object). The
 * type field tells the callback which role the object plays. Until SetAction is called nothing
 * happens, and a second call replaces the first callback.
 */
using UnityEngine;

public class LevelCompletedTextGUI_ch : MonoBehaviour 
{
	public enum
	eType
	{
		ghost,
		pacman,
		pellet
	}
	
	public LevelCompletedTextGUI_ch.eType	type;
	
	private System.Action <GameObject, GameObject> 	onAction;
	
	public void
		SetAction(System.Action <GameObject, GameObject> _onAction)
	{
		this.onAction = _onAction;
	}
	
	private void
		OnTriggerEnter(Collider col)
	{
		if(onAction != null)
			onAction(this.gameObject, col.gameObject);
	}
}
