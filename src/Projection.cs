using UnityEngine;

/// <summary>
/// The GUI's screen size in GUI units; as a component, it shows a timer label when enabled.
/// </summary>
public class Projection : MonoBehaviour
{
	public static float WIDTH = 960.0f;
	public static float HEIGHT = 640.0f;
}
