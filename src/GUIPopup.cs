using UnityEngine;
using System.Collections;

/// <summary>
/// Base for popups: holds the input gate and spawns backdrops under the first GUI on the stack.
/// </summary>
public class GUIPopup : GUILayer
{
	/// <summary>
	/// Handlers in derived popups check this before acting on taps.
	/// </summary>
	public bool _inputEnabled;

	/// <summary>
	/// Set once a fade-out begins, so a fade-in that ends after it leaves input off.
	/// </summary>
	bool _isFadingOut;
	
	public GameObject blackBGPrefab;
	public GameObject blockBGPrefab;

	public GUIPopup()
	{
	}

	public GUIPopup( eType type )
	{
	}

	/// <summary>
	/// Lets the popup's handlers act on taps.
	/// </summary>
	public void EnableInput()
	{
		_inputEnabled = true;
	}

	/// <summary>
	/// Plays the popup's appear clips, waits for them, then lets it take input unless it is
	/// fading out.
	/// </summary>
	protected IEnumerator FadeIn( string animBgr, string animComps )
	{
		yield return StartCoroutine( PlayClips( animBgr, animComps ) );
		if( !_isFadingOut )
			EnableInput();
	}

	/// <summary>
	/// Takes input away, plays the popup's disappear clips, waits for them, then runs onDone.
	/// </summary>
	protected IEnumerator FadeOut( string animBgr, string animComps, System.Action onDone )
	{
		_inputEnabled = false;
		_isFadingOut = true;
		yield return StartCoroutine( PlayClips( animBgr, animComps ) );
		onDone();
	}

	protected IEnumerator AppearAnimatedPopup()
	{
		return FadeIn( null, null );
	}

	IEnumerator PlayClips( string first, string second )
	{
		foreach( string clip in new string[] { first, second } )
		{
			if( clip != null && animation != null && animation[clip] != null )
				animation.Play( clip );
			yield return null;
			while( animation != null && animation.isPlaying )
				yield return null;
		}
	}
	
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
