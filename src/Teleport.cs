/*
 * Teleport is a level element linked to one other teleport. It has an exit point, an effect sprite
 * and a list of objects it leaves alone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Teleport : LevelElement {
	List<MonoBehaviour> immuneObjects;
	public int teleportId;
	private Teleport other = null;
	public PackedSprite effect;
	public Transform exitPoint;

	/// <summary>
	/// Static, so it is shared by every teleport instead of kept per element.
	/// </summary>
	static int currentId = 0;

	public void SetOtherTeleport( Teleport teleport )
	{
	} // end SetOtherTeleport()

	public void AddImmuneObject( MonoBehaviour le )
	{
	} // end AddImmuneObject()

	public void RemoveImmuneObject( MonoBehaviour le )
	{
	} // end RemoveImmuneObject()
	
	public override void Init()
	{
	} // end

	public override void SetEditorMode()
	{
	} // end

	public override void LoadHashtable( Hashtable data )
	{
	} // end LoadHashtable()

};
