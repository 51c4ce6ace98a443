using UnityEngine;

/// <summary>
/// Physics proxy of a level element: contacts with this collider count as contacts with the
/// element. A Blokka proxy is taken once it has changed a character.
/// </summary>
public class PhysObj : MonoBehaviour
{
	public LevelElement levelElement;
	public bool taken;
}
