using UnityEngine;

/// <summary>
/// The screen effect shown while time runs slow.
/// </summary>
public class SlowmoEffect : MonoBehaviour
{
}
