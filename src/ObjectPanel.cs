using UnityEngine;

/// <summary>
/// Base of the level editor's settings panels for placed objects.
/// </summary>
public class ObjectPanel : MonoBehaviour
{
	public virtual void Init()
	{
	}
}
