/*
 * Moves a parent object back and forth along one axis during the running simulation and carries a
 * set of level blocks with it. LoadHashtable fills the settings from string values and reads block
 * indexes only from version-1 level data. Start shifts the parent by a pivot offset and turns the
 * block bounds into world units. Each FixedUpdate then steps the parent, re-places every listed
 * block from its grid cell, and reverses direction when a bound is reached. The indexes address
 * GameLogic.Instance.levelElements, so that list must be filled before the simulation runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimatedElement : MonoBehaviour 
{
	public enum ePivotType
	{
		Center = 0,
		TopLeft,
		TopRight,
		BottomRight,
		BottomLeft
	}

	public enum eType
	{
		Horizontal = 0,
		Vertical
	}

	public eType type = eType.Horizontal;
	public int motionBoundMin = 0; // in block
	public int motionBoundMax = 0; // in block
	public float speed = 0;
	public float rotationSpeed = 0;
	public int pivotIndex = 0;
	public ePivotType pivotType = ePivotType.Center;
	public List<int> blockIndexes = new List<int>();
	private float minPos = 0;
	private float maxPos = 0;
	/// <summary>
	/// Either +1 or -1; it multiplies speed on each tick and flips sign at a bound.
	/// </summary>
	private int direction = 1;

	public void LoadHashtable(Hashtable ht)
	{
		// Every value is stored as a string and parsed. A missing key keeps the field's current
		// value, and a non-numeric string throws.
		if (ht.ContainsKey("type"))
			type = (AnimatedElement.eType)int.Parse((string)ht["type"]);
		if (ht.ContainsKey("motionBoundMin"))
			motionBoundMin = int.Parse((string)ht["motionBoundMin"]);
		if (ht.ContainsKey("motionBoundMax"))
			motionBoundMax = int.Parse((string)ht["motionBoundMax"]);
		if (ht.ContainsKey("speed"))
			speed = float.Parse((string)ht["speed"]);
		if (ht.ContainsKey("rotationSpeed"))
			rotationSpeed = float.Parse((string)ht["rotationSpeed"]);
		if (ht.ContainsKey("pivotIndex"))
			pivotIndex = int.Parse((string)ht["pivotIndex"]);
		if (ht.ContainsKey("pivotType"))
			pivotType = (AnimatedElement.ePivotType)int.Parse((string)ht["pivotType"]);
		if (ht.ContainsKey("blockIndexes"))
		{
			// Only version-1 data carries the block list, as a LevelBlockData whose row0 holds the
			// indexes; other versions leave blockIndexes unchanged. Indexes are appended, so
			// loading twice duplicates them.
			if (Data.Instance.LevelSaveData.version == 1)
			{
				LevelBlockData lbd = (LevelBlockData)ht["blockIndexes"];
				for (int i = 0; i < lbd.row0.Length; i++)
				{
					blockIndexes.Add(lbd.row0[i]);
				}
			}
		}
	}


	// Use this for initialization
	void Start() 
	{
		// pivot offset
		switch (pivotType)
		{
			// The offsets are in world units and are added once to the parent: Center moves it by
			// (2, 2), and each corner moves it by 1 or 3 on each axis.
			case ePivotType.Center:
				transform.parent.position += new Vector3(2, 2, 0);
				break;
			case ePivotType.TopLeft:
				transform.parent.position += new Vector3(1, 1, 0);
				break;
			case ePivotType.TopRight:
				transform.parent.position += new Vector3(3, 1, 0);
				break;
			case ePivotType.BottomRight:
				transform.parent.position += new Vector3(3, 3, 0);
				break;
			case ePivotType.BottomLeft:
				transform.parent.position += new Vector3(1, 3, 0);
				break;
		}

		// The bounds are given in blocks; for example, motionBoundMax 3 with a blockSize of 2
		// would give maxPos 6.
		minPos = motionBoundMin * Level.blockSize;
		maxPos = motionBoundMax * Level.blockSize;
	}

	void FixedUpdate() 
	{
		if (Master.simulationState != Master.SimulationState.Running)
			return;

		switch (type)
		{
			case eType.Horizontal:
			{
				// Horizontal motion runs along negative x: direction 1 lowers x by speed × 0.01
				// each fixed step, which is why the bound checks below compare -x.
				transform.parent.position += new Vector3(speed * direction * -0.01f, 0, 0);

				// Each block is first placed 1.5 units below the parent, then offset by its grid
				// cell: x by -grid.x × blockSize and z by grid.y × blockSize.
				Vector3 startPos = new Vector3(transform.parent.position.x, transform.parent.position.y, transform.parent.position.z);
				startPos.y -= 1.5f;

				for (int i = 0; i < blockIndexes.Count; i++)
				{
					LevelElement block = GameLogic.Instance.levelElements[blockIndexes[i]];
					block.transform.position = startPos;

					Vector3 pos = new Vector3(block.grid.x * -Level.blockSize, 0, block.grid.y * Level.blockSize);
					block.transform.position += pos;
				}

				if (direction == 1)
				{
					// Direction flips on the step that reaches or passes a bound, so the parent
					// can overshoot by up to one step before turning back.
					if (transform.parent.position.x * -1.0f >= maxPos)
					{
						direction *= -1;
					}
				}
				else if (direction == -1)
				{
					if (transform.parent.position.x * -1.0f <= minPos)
					{
						direction *= -1;
					}
				}
				break;
			}
			case eType.Vertical:
			{
				// Vertical motion runs along +y and compares y directly, with no sign flip as in
				// the horizontal case.
				transform.parent.position += new Vector3(0, speed * direction * 0.01f, 0);

				Vector3 startPos = new Vector3(transform.parent.position.x, transform.parent.position.y, transform.parent.position.z);
				startPos.y -= 1.5f;

				for (int i = 0; i < blockIndexes.Count; i++)
				{
					LevelElement block = GameLogic.Instance.levelElements[blockIndexes[i]];
					block.transform.position = startPos;
					
					Vector3 pos = new Vector3(block.grid.x * -Level.blockSize, 0, block.grid.y * Level.blockSize);
					block.transform.position += pos;
				}
				
				if (direction == 1)
				{
					if (transform.parent.position.y >= maxPos)
					{
						direction *= -1;
					}
				}
				else if (direction == -1)
				{
					if (transform.parent.position.y <= minPos)
					{
						direction *= -1;
					}
				}
				break;
			}
		}
	}
}
