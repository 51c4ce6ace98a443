/*
 * A component with inspector-set UV bounds, speed and delay bounds, plus a material field.
 */
using UnityEngine;

public class IceShineAnimator : MonoBehaviour {
  		
	public float minUV = 0;
	public float maxUV = 1;
	public float speed = 1;
	
	public float minDelay = 10;
	public float maxDelay = 10;
	
	Material mat;
	
	void Start () {
	}
}
