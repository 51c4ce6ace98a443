/*
 * A level element with no behaviour of its own beyond base initialisation and the default editor
 * layer.
 */
using UnityEngine;

public class Darkness : LevelElement 
{
	// Use this for initialization
	public override void Init() 
	{
		base.Init();
	}

	public override void SetEditorMode() 
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}
}
