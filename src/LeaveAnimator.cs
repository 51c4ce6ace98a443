/*
 * A component configured in the inspector with a camera, one of four sides, distortion and speed
 * ranges and a texture offset, keeping private speed, last, target and t values.
 */
using UnityEngine;

public class LeaveAnimator : MonoBehaviour {
	
	public enum eLeaveAnimator
	{
		left,
		right,
		up,
		down
	}
	public Camera cam;
	public bool doPositioning = true;
	/// <summary>
	/// Side the object uses, left by default; positioning is on by default too.
	/// </summary>
	public eLeaveAnimator pos = eLeaveAnimator.left;
	
	public float minDistorsion = 0;
	public float maxDistorsion = 1;
	
	public float minSpeed = 0;
	public float maxSpeed = 1;
	public float texOffset = 0.5f;
	float speed;
	
	float last;
	float target;
	float t = 0;
	// Use this for initialization
	void Start () {

    }

	void Update () {
	}
}
