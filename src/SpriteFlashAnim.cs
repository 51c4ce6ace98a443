/*
 * Pulses the alpha of the PackedSprite on the same GameObject from 0 up to 1 and back again; at
 * 0.8 per second, each half of the cycle takes 1.25 seconds.
 */
using UnityEngine;

public class SpriteFlashAnim : MonoBehaviour
{
	private PackedSprite ps_bgr;
	private float _speed = 0.8f;
	private float actualT = 0.0f;
	private float sign = 1.0f;


	void Awake()
	{
		ps_bgr = GetComponent<PackedSprite>();
	}

	void LateUpdate()
	{
		// Applies the value before stepping it, so the shown alpha lags the counter by one frame.
		ps_bgr.SetColor(new Color(1.0f, 1.0f, 1.0f, actualT));

		if (sign > 0.0f)
		{
			actualT += _speed * Time.deltaTime;

			if (actualT >= 1.0f)
			{
				actualT = 1.0f;
				sign = -1.0f;
			}
		}
		else
		{
			actualT -= _speed * Time.deltaTime;

			if (actualT <= 0.0f)
			{
				actualT = 0.0f;
				sign = 1.0f;
			}
		}
	}
}
