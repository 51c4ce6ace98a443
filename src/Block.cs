using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the grid cell and the level elements attached to one block.
/// </summary>
public class Block : MonoBehaviour 
{

	public Grid grid;
	public List<LevelElement> levelElements;
}
