using UnityEngine;

/// <summary>
/// The layer that holds the menu screens.
/// </summary>
public class MenuLayer : MonoBehaviour
{
}
