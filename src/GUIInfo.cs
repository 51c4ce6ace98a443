using UnityEngine;

/// <summary>
/// An information panel shown over the popups, such as the no-internet warning.
/// </summary>
public class GUIInfo : MonoBehaviour
{
}
