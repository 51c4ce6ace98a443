using UnityEngine;

/// <summary>
/// The level editor's time limit for mission levels.
/// </summary>
public class MissionTaskTimeLimiter : MonoBehaviour
{
	public static MissionTaskTimeLimiter Instance;

	public int timeLimit;

	void Awake()
	{
		Instance = this;
	}

	public int GetTimeLimitFromEditor()
	{
		return timeLimit;
	} // end GetTimeLimitFromEditor()
}
