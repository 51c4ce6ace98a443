using UnityEngine;

/// <summary>
/// A friend's character on the level-completed screen; reset to the plain character when the
/// player is logged out.
/// </summary>
public class LevelElement_Friend : LevelElement
{
	public PackedSprite friendPicture;

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer( Layer.Default );
	}

	public void ResetFriend()
	{
		if( friendPicture != null )
			friendPicture.gameObject.SetActive( false );
	} // end ResetFriend()
}
