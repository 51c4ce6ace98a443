using UnityEngine;
using System.Collections;

/// <summary>
/// The player's profile, shared with friends.
/// </summary>
public class ProfileController : MonoBehaviour
{
	public bool profileLoaded;

	/// <summary>
	/// Waits a frame for the friends' objects to be placed, then counts the profile as loaded.
	/// </summary>
	public IEnumerator FixWaitingForObjects()
	{
		yield return null;
		profileLoaded = true;
	} // end FixWaitingForObjects()
}
