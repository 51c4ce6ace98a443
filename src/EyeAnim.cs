/*
 * Animates an eye blink on a PackedSprite. A phase value rises to 1, holds for a random wait, then
 * falls, and crossing 0.19 and 0.33 switches between three frames. The frame numbers are mapped
 * differently on iPhone than on other platforms.
 */
using System;
using UnityEngine;

public class EyeAnim : MonoBehaviour {
	
	PackedSprite ps_bgr;	
	
	private float 			_speed;
	private float 			_waitingTime;
	// Starts below 0, so the first frame restarts at a random point with a random speed.
	private float actualT = -1f;
	private float sign = 1;
	private float elapsedWaitingTime = 0;
		
	void
	Awake() {
		ps_bgr = GetComponent<PackedSprite>();
	}
	
	void
	LateUpdate() {
		// The wait is counted down before any movement, so the phase holds at 1 for the full wait
		// before falling.
		if (elapsedWaitingTime > 0){
			elapsedWaitingTime -= Time.deltaTime;
			return;
		}
		actualT += Time.deltaTime * sign * _speed;
		if (actualT > 1f){
			actualT = 1f;
			sign = -1f;
			elapsedWaitingTime = _waitingTime;
		}
		
		if (actualT < 0f){
			// Each new cycle restarts partway, between 0 and 0.45, with a new speed of 0.5 to 1.5
			// per second and a 2 to 4 second wait to use at its next peak.
			actualT = UnityEngine.Random.Range(0f, 0.45f);
			sign = 1f;
			_speed = UnityEngine.Random.Range(0.5f, 1.5f);
			_waitingTime = UnityEngine.Random.Range(2f, 4f);
            ps_bgr.SetFrame(Application.platform == RuntimePlatform.IPhonePlayer? 2 : 0);
		}
		
		if (actualT > 0.33f)
            ps_bgr.SetFrame(Application.platform == RuntimePlatform.IPhonePlayer? 1 : 2);
		else
			if (actualT > 0.19f)
                ps_bgr.SetFrame(Application.platform == RuntimePlatform.IPhonePlayer? 0 : 1);

	}
}
