/*
 * A component with an inspector-set duration and Unity's Start hook.
 */
using UnityEngine;

public class DestroyDelayed : MonoBehaviour {
		
	public float duration;
	
	void Start () {
	}
}
