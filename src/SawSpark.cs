using UnityEngine;

/// <summary>
/// A spark burst of the laser; it lives for its total life time.
/// </summary>
public class SawSpark : MonoBehaviour
{
	public float sparkPrefabTotalLifeTime = 1.0f;

	void Update()
	{
		sparkPrefabTotalLifeTime -= Time.deltaTime;
	}
}
