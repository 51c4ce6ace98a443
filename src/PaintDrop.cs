using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PaintDrop : LevelElement {
	/// <summary>
	/// The color is stored as a raw number and set through the Painter color setter.
	/// </summary>
	int _color;
	public List<PackedSprite> sprites;

	public PaintDrop()
	{
	} // end PaintDrop()

	/// <summary>
	/// This property is write-only and takes the shared paint color type.
	/// </summary>
	public Painter.ePaintColor CurrentColor {
		set {
		} // end set
	}

	public override void Init()
	{
	} // end Init()

	public override void LoadHashtable(Hashtable data) 
	{
	} // end LoadHashtable()

	public override void SetEditorMode()
	{
	} // end SetEditorMode()
};
