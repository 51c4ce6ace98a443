/*
 * A component with an integer type field and Unity's OnDrawGizmos hook, which the editor calls to
 * draw scene-view gizmos.
 */
using UnityEngine;


public class EditorGizmo : MonoBehaviour {
	public int type;
		
	void OnDrawGizmos ()
    {
    }
}
