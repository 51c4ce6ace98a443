using UnityEngine;

/// <summary>
/// The in-game display over the level.
/// </summary>
public class HUD : MonoBehaviour
{
}
