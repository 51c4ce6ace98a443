using UnityEngine;

/// <summary>
/// A weather effect over the level.
/// </summary>
public class Weather : MonoBehaviour
{
}
