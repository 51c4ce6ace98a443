/*
 * A coloured key pickup. Its colour, read from doorid, picks a row of the sprite texture through
 * the ty offset, and Init raises the sprites. Character takes a key through SetAvailable(false),
 * which also hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Key : LevelElement 
{
	public List<PackedSprite> sprites;
	
	private int color;

	public PackedSprite flare;

	public KeyDoor.eDoorColor DoorColor
	{
		get { return (KeyDoor.eDoorColor)color; }
		set
		{
			color = (int)value;	
			// Each colour steps the offset down by 0.125: blue (0) uses 0.5, and green (4) uses 0.
			ty =  0.5f - 0.125f * (float)value;
		}
	}

	/// <summary>
	/// The colour row of the sprites: their texture's vertical offset.
	/// </summary>
	private float ty
	{
		set
		{
			foreach (PackedSprite ps in sprites)
				if (ps.renderer != null)
					ps.renderer.material.mainTextureOffset = new Vector2(0, value);
		}
	}

	public void SetAvailable(bool available)
	{
		IsAvailable = available;
		gameObject.SetActive(available);
	}

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}
	
	public override void Init() 
	{
		base.Init();

		for (int i = 0; i < sprites.Count; i++) 
		{
			Vector3 pos = sprites[i].transform.position;

			// Each sprite moves up by its distance from 2.8 (35 / 12.5): a sprite at y 1 goes to
			// 2.8, and one at y 4 goes to 5.2.
			sprites[i].transform.position = new Vector3(pos.x, pos.y + Mathf.Abs(pos.y - (35f / 12.5f)), pos.z); 
		}
	}
	
	public override void LoadHashtable(Hashtable data)
	{
		if (data.ContainsKey("doorid"))
			DoorColor = (KeyDoor.eDoorColor)int.Parse((string)data["doorid"]);
	}
}
