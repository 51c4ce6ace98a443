/*
 * A turret that fires a bullet every fireRate seconds of running simulation once it has a
 * direction. Update adds frame time to a timer; when the timer reaches fireRate, Update clears it
 * and starts _Fire. _Fire shows a wall aura, waits 0.4 s, spawns a DrakoBullet under a new
 * LaserRoot object, plays the shot sounds and lets the aura die out. Init sets the direction to
 * none, so the turret stays quiet until SetFireDirection is given another value.
 */
using UnityEngine;
using System.Collections;

public class Drako : LevelElement 
{

	public enum eFireDirection
	{
		none = 0,
		left,
		right,
		up,
		down,
	}

	public float fireRate;

	private float _actualFireRateTime;

	public eFireDirection firedirection;

	public override void LoadHashtable(Hashtable data)
	{
		// The stored angle is negated into the y rotation.
		if (data.ContainsKey("angle"))
			transform.eulerAngles = new Vector3(0, -int.Parse((string)data["angle"]), 0);
		else
			transform.eulerAngles = new Vector3(0, 0, 0);

		if (data.ContainsKey("firerate"))
		{
			// The rate is parsed as a whole number and stored as a float; 0 disables firing.
			fireRate = (float)int.Parse((string)data["firerate"]);
		}
	}

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}

	public override void Init()
	{
		base.Init();

		
		_actualFireRateTime = 0;
		firedirection = eFireDirection.none;
	}


	public void SetFireDirection(eFireDirection dir)
	{
		firedirection = dir;
	}

	protected override void OnUpdate()
	{

		if (Master.simulationState != Master.SimulationState.Running)
		{
			return;
		}
		// Each call made while running restarts the fire timer from 0.
		_actualFireRateTime = 0;
	}


	private void Update()
	{

		if (Master.simulationState != Master.SimulationState.Running)
		{
			return;
		}
		// calculate shooting interval time.
		if (fireRate != 0)
			_actualFireRateTime += Time.deltaTime;
		
		// One _Fire coroutine a shot: the timer restarts with it, and _Fire restarts it again when
		// the bullet leaves 0.4 s later. A fire rate of 0 never fires.
		if (fireRate != 0 && _actualFireRateTime >= fireRate && firedirection != eFireDirection.none)
		{
			_actualFireRateTime = 0;
			StartCoroutine(_Fire());
		}
	}



	private IEnumerator _Fire()
	{
		float delay = 0.4f;
		Object particlePrefab = Resources.Load(Ext.AssetBundleName(Master.particles, "WallAura"));
		GameObject wallAura = (GameObject)Instantiate(particlePrefab);

		wallAura.transform.parent = this.transform;
		// The aura and the bullet appear one unit left and one unit up from the turret, in world
		// axes.
		wallAura.transform.position = this.transform.position + new Vector3(-1, 1, 0);
		wallAura.transform.localEulerAngles = new Vector3(0, 180, 0);

		yield return new WaitForSeconds(delay);

		DrakoBullet db = ((GameObject)Instantiate(Resources.Load(Ext.AssetBundleName(Master.level, "DrakoBullet")), 
		                                           transform.position + new Vector3(-1, 1, 0), 
		                                           transform.localRotation)).GetComponent<DrakoBullet>();
		db.Init();
		// The bullet is parented under its smoke object, which in turn is parented under a new
		// LaserRoot instance.
		db.smoke_prefab.transform.parent =
			((GameObject)Instantiate(Resources.Load(Ext.AssetBundleName(Master.level, "LaserRoot")))).transform;
		db.transform.parent = db.smoke_prefab.transform;
		db.InitDirection(this.transform.localRotation);
		db.transform.rotation = this.transform.rotation;
		db.transform.Rotate(0, 0, 0);


		MediaManager.Instance.PlayFX("gun2");
		_actualFireRateTime = 0;
		// Turning off looping and shortening the lifetime to 0.2 s lets the aura's particles fade
		// out.
		wallAura.particleSystem.loop = false;
		wallAura.particleSystem.startLifetime = 0.2f;
		MediaManager.Instance.PlayFX ("magic1");
	}
}
