using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Timing of the level end music: the gaps between the character jumps, in milliseconds.
/// </summary>
public class LevelController : MonoBehaviour
{
	public List<int> pacJumpDeltas = new List<int>();
}
