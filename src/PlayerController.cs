using UnityEngine;

/// <summary>
/// Counts what the player's characters went through in the level.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public static PlayerController Instance;

	public int dizzyCount;

	void Awake()
	{
		Instance = this;
	}

	public void AddDizzyCount()
	{
		dizzyCount++;
	} // end AddDizzyCount()
}
