// Stand-in for the EZ GUI plugin's sprite and control types that the scripts call: PackedSprite,
// UIScrollList, the text field and button types, POINTER_INFO and the input delegate. State only;
// the host delivers pointer input through PackedSprite.OnInput.
using System.Collections.Generic;
using UnityEngine;

public delegate void EZInputDelegate( ref POINTER_INFO ptr );

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG, RELEASE_OFF, MOVE_OFF }

	public INPUT_EVENT evt;
	public Vector3 pos;
	public Vector3 startPos;
}

public interface IUIObject { }

public interface IKeyFocusable { }

public class PackedSprite : MonoBehaviour, IUIObject
{
	public Color color = Color.white;
	public Rect pixelBounds;
	public float width;
	public float height;
	public EZInputDelegate OnInputDelegate;
	/// <summary>The animation row last played, -1 before any.</summary>
	public int playingAnim = -1;
	public int frame;
	public bool isButton;

	public Vector2 Size { get { return new Vector2( width, height ); } }
	public float y { get { return transform.localPosition.y; } }
	public float z { get { return transform.localPosition.z; } }

	public static int GetCurrentFrameIndex( PackedSprite sprite ) { return sprite.frame; }

	public void Resize( Vector2 size )
	{
		width = size.x;
		height = size.y;
	}

	public Rect GetLocalRect() { return new Rect( -width * 0.5f, -height * 0.5f, width, height ); }

	public void SetPosition( float x, float y ) { SetPosition( x, y, z ); }
	public void SetPosition( float x, float y, float z ) { transform.localPosition = new Vector3( x, y, z ); }
	public void LayoutAndCenterToPositionAndYPos( float x, float y ) { SetPosition( x, y ); }
	public void SetColor( Color c ) { color = c; }
	public void SetFrame( int index ) { frame = index; }

	public void Play() { PlayAnim( 0 ); }
	public void Play( int index, bool loop, System.Action onFinished ) { PlayAnim( index ); }

	/// <summary>
	/// This stub only records the row and rewinds to frame 0, and nothing advances frame
	/// afterwards, whereas EZ GUI's PackedSprite plays the animation by stepping through its frames
	/// over time.
	/// </summary>
	public void PlayAnim( int index, bool loop = false )
	{
		playingAnim = index;
		frame = 0;
	}

	public void ButtonActivated() { isButton = true; }

	/// <summary>host: delivers a pointer event to the sprite's input delegate.</summary>
	public void OnInput( ref POINTER_INFO ptr )
	{
		if( OnInputDelegate != null )
			OnInputDelegate( ref ptr );
	}
}

public class UIScrollList : MonoBehaviour
{
	public float initialOffset;
	public readonly List<GameObject> items = new List<GameObject>();

	public void AddItem( GameObject item )
	{
		item.transform.parent = transform;
		item.name = items.Count.ToString();
		items.Add( item );
	}

	public void Clear()
	{
		foreach( GameObject item in items )
			Destroy( item );
		items.Clear();
	}

	public void ForceUpdateAnchors() { }
	public void Refresh() { }
	public void updateScrollbars() { }
}

public class UITextField : MonoBehaviour, IUIObject, IKeyFocusable
{
}

public class UIRadioBtn : MonoBehaviour, IUIObject
{
}

public class UIStateToggleBtn : MonoBehaviour, IUIObject
{
}
