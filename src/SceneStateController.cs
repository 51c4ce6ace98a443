using UnityEngine;

/// <summary>
/// Remembers the scene the player came from.
/// </summary>
public class SceneStateController : MonoBehaviour
{
	public string previousScene = "";
}
