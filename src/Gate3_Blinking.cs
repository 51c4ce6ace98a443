/*
 * Pulses the material alpha as |sin(πt)| while t grows at half real time, giving one full fade
 * cycle every 2 seconds.
 */
using UnityEngine;

public class Gate3_Blinking : MonoBehaviour {

	private float t = 0; 
	
	void 
	Update () {
		renderer.material.color = new Color(
			renderer.material.color.r,
			renderer.material.color.g,
			renderer.material.color.b,
			Mathf.Abs(Mathf.Sin(Mathf.PI * t))
		);
		
		t += Time.deltaTime / 2;
	}
}
