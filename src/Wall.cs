using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Wall : LevelElement {
	public enum eWallColor { Blue = 0, Yellow, Electric, Green, Purple, Red, Ep1, Ep2, Ep3, Ep4, Ep5, Ep6, Ep7, MAX };
	private int color;
	private int parent;
	/// <summary>
	/// These materials are shared by all walls, one per color, and start out null until they are
	/// filled.
	/// </summary>
	public static Dictionary<eWallColor, Material> wallMats = null;

	public PackedSprite electric;
	GameObject smut;
	eSmutType smutType;
	int smutRotation;

	public int Parent
	{
		set
		{
			parent = value;
		} // end set
	} // end Parent()

	public eWallColor WallColor
	{
		set
		{
		} // end set()
	} // end WallColor()

	/// <summary>
	/// NONE is -1, so smut1 starts at zero and MAX gives the count of smut types.
	/// </summary>
	public enum eSmutType{ NONE = -1, smut1, smut2, smut3, smut4, MAX };

	public eSmutType SmutType
	{
		set
		{
		} // end set
	} // end SmutType()

	public int SmutRotation
	{
		set
		{
		} // end set
	} // end SmutRotation()

	public class DoubleColor
	{
		public DoubleColor( Color innerColor, Color outerColor )
		{
		} // end DoubleColor()
	} // end DoubleColor
	
	public override void Init()
	{
	} // end Init()

	public override void LoadHashtable( Hashtable data )
	{
	} // end LoadHashtable()


	public override void SetEditorMode()
	{
	} // end SetEditorMode()
	
};
