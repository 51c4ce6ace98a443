/*
 * A level element whose effect lives in Character, which flattens the character's velocity on
 * contact.
 */
using UnityEngine;

public class Escalator : LevelElement 
{
	public static float forceS = 0;

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}
}
