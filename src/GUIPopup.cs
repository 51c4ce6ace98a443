using UnityEngine;

/// <summary>
/// Base for popups: holds the input gate and spawns backdrops under the first GUI on the stack.
/// </summary>
public class GUIPopup : GUILayer
{
	/// <summary>
	/// Handlers in derived popups check this before acting on taps.
	/// </summary>
	public bool _inputEnabled;
	
	public GameObject blackBGPrefab;
	public GameObject blockBGPrefab;
	
	protected void BlackGUIBehind()
	{
		GameObject go_blackBG = (GameObject)Instantiate( blackBGPrefab  );
		go_blackBG.transform.parent = ((GUIBattle_AM)GetGUIStackManager()[0]).transform ;
	}
	
	protected void BlockGUIBehind()
	{
		// Unlike BlackGUIBehind, this tolerates a prefab left unassigned.
		if( blockBGPrefab != null )
		{
			GameObject go_blockBG = (GameObject)Instantiate( blockBGPrefab  );
			go_blockBG.transform.parent = ((GUIBattle_AM)GetGUIStackManager()[0]).transform ;
		}
	}
}
