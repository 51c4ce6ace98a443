using UnityEngine;

/// <summary>
/// The level being played: its player character and the target the game camera follows.
/// </summary>
public class Game : MonoBehaviour
{
	public static Game singleton;

	public Character character;
	public Transform cameraTarget;

	void Awake()
	{
		singleton = this;
	}

	public void SetCameraTarget( Transform target, bool immediate )
	{
		cameraTarget = target;
	} // end SetCameraTarget()
}
