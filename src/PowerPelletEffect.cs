using UnityEngine;

public class PowerPelletEffect : MonoBehaviour {

	public float scaleSpeed = 1;
	/// <summary>
	/// This acceleration applies to the scale speed, which never goes below minScaleSpeed.
	/// </summary>
	public float acc = 0.5f;
	public float minScaleSpeed = 0.1f;

	public float fadeSpeed = 2.0f;

	// Update is called once per frame
	void Update()
	{
	} // end Update()
}
