/*
 * Slides a cloud along local x, using a per-frame speed that eases from the value given to
 * PlayAnim down to 0. The object is destroyed once x reaches 1295 or less.
 */
using UnityEngine;

public class CloudAnim : MonoBehaviour {

	private float speed = 0;
	private float speed_need = 1;
	private float duration = 0;
	private float elapsed = 0;
	
	// Update is called once per frame
	void Update () {
		// As elapsed approaches duration, speed falls linearly from speed_need to 0. elapsed grows
		// at 0.5 to 1.5 times real time, following PingPong.
		speed = Mathf.Lerp(speed_need, 0, elapsed / duration);
		
		if(elapsed < duration)	
			elapsed += Time.deltaTime * (0.5f + Mathf.PingPong(elapsed, 1.0f));
		
		Vector3 v3 = transform.localPosition;
		// Speed is added once per frame, not scaled by deltaTime, so the cloud moves faster at
		// higher frame rates.
		v3.x += speed;
		if(v3.x <= 1295)
		{
			v3.x = 1295;
			Destroy(gameObject);
		}
		transform.localPosition = v3;
	}
	
	public void
	PlayAnim(float s, float dur)
	{
		speed = s;
		speed_need = s;
		duration = dur;
		elapsed = 0;
	}
}
