/*
 * A bullet that flies along its own left axis at 30 units per second while the simulation runs,
 * and knocks out any Character it touches. Drako calls Init and then InitDirection after spawning
 * it. SetActive(false) makes it fly along its right axis instead.
 */
using UnityEngine;
using System.Collections;

public class DrakoBullet : LevelElement 
{
	public GameObject smoke_prefab;

	private float _fireSpeed;

	private bool isActive;

	private AudioSource audio_shootLoop;
	

	public override void Init()
	{
		base.Init();

		audio_shootLoop = audio;
		isActive = true;
		_fireSpeed = 30;
		
	}

	public void InitDirection(Quaternion _direction)
	{
		transform.localRotation = _direction;
	}

	public void SetActive(bool pActive)
	{
		isActive = pActive;
	}

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}

	/// <summary>
	/// Each call starts another _DeactivateObject timer, and the first one to finish hides the
	/// bullet.
	/// </summary>
	protected override void OnUpdate()
	{
		StartCoroutine(_DeactivateObject());
	}

	/// <summary>
	/// A bullet that has flown for LIFE_TIME seconds is switched off.
	/// </summary>
	private const float LIFE_TIME = 3.0f;

	private IEnumerator _DeactivateObject()
	{
		yield return new WaitForSeconds(LIFE_TIME);
		gameObject.SetActive(false);
	}

	private void OnCollisionEnter(Collision col)
	{
		OnCollision(col.gameObject.GetComponent<LevelElement>());
	}
	
	private void OnTriggerEnter(Collider col)
	{
		OnCollision(col.GetComponent<LevelElement>());
	}

	private void OnCollision(LevelElement le) 
	{
		// Only characters are affected: each is marked not live and hidden, and the bullet keeps
		// flying.
		if (le != null && (le is Character || le.GetType() == typeof(Character)))
		{

			le.SetLive(false);
			le.gameObject.SetActive(false);

		}
	}
	
	private void Update() 
	{
		
		if (Master.simulationState != Master.SimulationState.Running)
			return;
		
		if (isActive)
		{
			// Movement is scaled by deltaTime, so the speed is 30 units per second whatever the
			// frame rate.
			transform.position += transform.rotation * (Vector3.left * _fireSpeed) * Time.deltaTime;
		}
		else
		{
			transform.position += transform.rotation * (Vector3.right * _fireSpeed) * Time.deltaTime;
		}


	}
}
