using UnityEngine;

public class DieEffectLine : MonoBehaviour {
		
	Material mat;
	private float lifeTime;
	/// <summary>
	/// isPlaying and time start at false and 0 for each new component.
	/// </summary>
	private bool isPlaying ;
	private float time;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Stop()
    {
		
	}
	
	public void Play()
    {
		
	}


	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable ()
    {
	}
}
