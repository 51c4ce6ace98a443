/*
 * Drives a player-controlled character: physics movement from input, pickups and hazards met
 * through triggers and collisions, timed shield, dizziness and power-pellet states, and its death
 * or escape. Init resets the state and adds two looping audio sources. FixedUpdate ticks the
 * shield and magnet audio, kills the character once it leaves the map bounds, and then applies
 * input through OnFixedUpdate. Trigger contacts resolve a LevelElement, directly or through a
 * PhysObj, and OnCollision dispatches it by iid to private handlers that report outward through
 * the Action fields. LateUpdate turns the sprite toward the velocity and picks the run or idle
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using P31RestKit;


public class Character : LevelElement
{
	/// <summary>
	/// Radius of the sphere searched for pacdots to pull in while a power-pellet charge lasts.
	/// </summary>
	private const float MAGNET_RADIUS = 3.0f;
	private const float MAGNET_STRENGTH = 2800.0f;
	private const float MUNCH_INCREMENT = 0.0007f;
	private const float MAX_MUNCH_SCALE = 1000.03f;
	/// <summary>
	/// Seconds the shield stays up after ActivateShield; Die does nothing while this counts down.
	/// </summary>
	private const float SHIELD_ACTIVE_TIME = 5.0f;

	/* Actions for LevelStateManager */
	public System.Action<LevelElement> OnEatPacDot;
	/// <summary>
	/// OnEscape, OnDie and the two fruit events pass this character; the other events pass the
	/// element that was touched.
	/// </summary>
	public System.Action<LevelElement> OnEscape;
	public System.Action<LevelElement> OnDie;
	public System.Action<LevelElement> OnEatGhost;
	public System.Action<LevelElement> OnKeyPickup;
	public System.Action<LevelElement> OnBlokkaChange;
	public System.Action<LevelElement> OnDrakoBulletHit;
	public System.Action<LevelElement> onEatFruitOrange;
	public System.Action<LevelElement> onEatFruitBanana;
	/// <summary>
	/// Once anything subscribes here, every collision enter, stay or exit switches this character
	/// off and hides it.
	/// </summary>
	public System.Action<LevelElement> onMissionTaskKey;
	/* --------------------------------------------------------- */

	
	public PackedSprite ps_dizzy_stars;

	public PackedSprite ps_shield;

	public PackedSprite ps_pelletPickup;

	public PackedSprite ps_teleportEffect;

	public PackedSprite ps_teleportFlare;

	private string _name;

	public ParticleSystem spawnParticle;

	public Renderer glow;
	
	/// <summary>
	/// Set by SetLive. Die returns early once this is false, so a death is reported at most once
	/// until SetLive(true) is called.
	/// </summary>
	private bool live;
	
	/// <summary>
	/// Reset to 0 by Init and on every frame while dizzy.
	/// </summary>
	protected int pookaLife;


	/// <summary>
	/// Grows by explodeStep on each explosion tick; a quarter of it is the radius searched for
	/// blocks to throw.
	/// </summary>
	private float explodeRadius;
	
	private float explodeStep;
	
	private float shieldActiveTime;

	private AudioSource audio_magnet, audio_shield;
	
	private float lastTime;
	
	private float lastPacDotEatTime;

	/// <summary>
	/// Nonzero while a power-pellet charge is active; Update clears it after 5 s without eating a
	/// pacdot.
	/// </summary>
	private float powerpelletChargeRate;

	/// <summary>
	/// Colliders currently touched as triggers, held without duplicates and removed on exit.
	/// </summary>
	private List<Collider> enteredColliders = new List<Collider>();

	private bool startExplode;

	private float rubber_velocity;
	
	private float rubber_pitch;
	
	private float last_collision;

	/// <summary>
	/// Set by Escape. While it is true, Die, Escape and a new explosion do nothing.
	/// </summary>
	private bool startEscape;
	
	private float escapeTime;

	private bool isTeleporting;
	
	
	public bool isDizzy;
	
	private float dizzyDuration;

	public Animation spriteAnim;

	#region PhysCharacterController
	[HideInInspector]
	public float minDrag;
	[HideInInspector]
	public float maxDrag;

	public float dragMultiplier;
	public float minHelperAngle;
	/// <summary>
	/// Limit on squared speed for the input force. OnFixedUpdate overwrites it on every step: 100
	/// while R is held, 2.5 otherwise.
	/// </summary>
	public float maxSpeed;
	private bool isColliding;
	
	

	#region private fields
	/// <summary>
	/// Set once the magnet has pulled a pacdot, and blocks further searches until the charge is
	/// spent.
	/// </summary>
	private bool _foundMagnetPacDot;
	#endregion
	#endregion 

	Quaternion rot;
	Quaternion lastSpriteRotation;
	Quaternion q180;
	Quaternion q_135;
	Quaternion q_45;
	/// <summary>
	/// Last facing target for the sprite. It is taken from the velocity while moving and kept when
	/// the character stops.
	/// </summary>
	Quaternion q_last;
	private float rotWaitTime;

	private float seed;

	private Vector3 velocityBeforePause;

	/// <summary>
	/// Runs onDone after the delay; Die uses it to hide the character once a sound has played.
	/// </summary>
	private IEnumerator _wait(float seconds, System.Action onDone)
	{
		yield return new WaitForSeconds(seconds);
		onDone();
	}
	
	// Use this for initialization
	public override void Init ()
	{
		base.Init();

		seed = Random.Range(0.0f, 10f);

		// random options at start
		pookaLife = 0;

	
		explodeRadius = 0;
		explodeStep = 0;
		shieldActiveTime = 0.0f;
		lastTime = Time.time;
		lastPacDotEatTime = Time.time;
		powerpelletChargeRate = 0.0f;
		_foundMagnetPacDot = false;
		startExplode = false;
		rubber_velocity = 0.0f;
		rubber_pitch = 0.0f;
		last_collision = 0.0f;
		startEscape = false;
		escapeTime = 0.0f;

		isDizzy = false;
		dizzyDuration = 0;
		
		spriteAnim = gameObject.GetComponent<Animation>();
		audio_magnet = gameObject.AddComponent<AudioSource>();
		audio_magnet.clip = (AudioClip)Resources.Load("Sounds/magnet", typeof(AudioClip));
		audio_shield = gameObject.AddComponent<AudioSource>();
		audio_shield.clip = (AudioClip)Resources.Load("Sounds/shield", typeof(AudioClip));
		// The drag present at start becomes the value restored on every collision callback.
		minDrag = rigidbody.drag;
		// The inspector value is in degrees and is converted to radians in place, so each further
		// call to Init converts it again.
		minHelperAngle = minHelperAngle * Mathf.Deg2Rad;
		isColliding = false;

		q180 = Quaternion.identity;
		q180.eulerAngles = new Vector3(0f, 180f, 0f);
		q_135 = Quaternion.identity;
		q_135.eulerAngles = new Vector3(0f, -135f, 0f);
		q_45 = Quaternion.identity;
		q_45.eulerAngles = new Vector3(0f, -45f, 0f);
		q_last = lastSpriteRotation;
		

	}

	// Update is called once per frame
	void Update () 
	{
		if (Master.simulationState != Master.SimulationState.Running)
			return;

		// After 5 s without eating a pacdot the charge ends. In the editor scene, a charge still
		// active first takes 10 × deltaTime off the play time limit, clamped to 0–3600; for
		// example, 60 − 0.16 truncates to 59.
		if (Mathf.Abs(lastPacDotEatTime - Time.time) > 5.0f)
		{
			if (powerpelletChargeRate > 0)
			{
				if (Application.loadedLevelName == Master.LEVEL_EDITOR_SCENE) {
					LevelEditor.Instance.playTimeLimit_Count = (int)Mathf.Clamp(LevelEditor.Instance.playTimeLimit_Count - 10.0f * Time.deltaTime, 0, 3600);
				}
			}

			powerpelletChargeRate = 0;
		}

		// Dizziness cancels any pookaLife and counts down. Once dizzyDuration reaches 0, the stars
		// are hidden and isDizzy clears.
		if (isDizzy)
		{
			// when the dizzy is on, remove explode functionalites.
			if (pookaLife > 0)
			{
				pookaLife = 0;
			}
			dizzyDuration = Mathf.Clamp(dizzyDuration - Time.deltaTime, 0, 100);
			
			bool isActive = dizzyDuration <= 0.0f ? false : true;
			
			ps_dizzy_stars.gameObject.SetActive(isActive);
			
			isDizzy = isActive;
			
		}

	}

	void FixedUpdate () 
	{
		if (Master.simulationState != Master.SimulationState.Running)
			return;

		// detect for nearby pacdot
		if (Application.loadedLevelName == Master.LEVEL_EDITOR_SCENE && _foundMagnetPacDot == true)
		{
			// Each step moves the magnet volume by its distance from 0.5 (up) or from 0.1 (down),
			// times deltaTime and clamped to 0–1.
			audio_magnet.volume = Mathf.Clamp(audio_magnet.volume + Mathf.Abs(audio_magnet.volume - 0.5f) * Time.deltaTime, 0, 1);
		}
		else
		{
			audio_magnet.volume = Mathf.Clamp(audio_magnet.volume - Mathf.Abs(audio_magnet.volume - 0.1f) * Time.deltaTime, 0, 1);
		}

		if (audio_magnet.volume <= 0.01f)
			audio_magnet.Stop();

		// When the shield runs out, its sprite is hidden and the shared sound-effect source, which
		// ActivateShield capped at 0.2, goes back to full volume.
		if (shieldActiveTime > 0)
		{
			shieldActiveTime -= Time.deltaTime;
			if (shieldActiveTime <= 0)
			{
				ps_shield.gameObject.SetActive(false);
				if (MediaManager.Instance != null && MediaManager.Instance.enableSoundEffect == true)
				{
					AudioSource aso = MediaManager.Instance.soundEffectAudioSources[0];
					aso.volume = 1;
				}
			}
		}

		if (audio_shield.volume >= 0.02f && ps_shield.gameObject.activeSelf == false)
			audio_shield.Pause();
		else if (audio_shield.volume < 0.02f)
			audio_shield.Stop();

		

		if (isColliding) {
			rigidbody.freezeRotation = false;
		}
		
		GameLogic.MapDimension _tempMapDim = GameLogic.Instance.GetMapDimension();
		Vector3 position = this.transform.position;

		// The character dies when x leaves the range from (left−1) to (right+1) blocks, when z
		// leaves −bot to (top+1) blocks, or when y falls below −10. Die ignores repeats, so
		// several checks failing in one step report only once.
		if (position.x > (_tempMapDim.right * Level.blockSize + Level.blockSize) || position.x < ((_tempMapDim.left-1) * Level.blockSize)) {
			Die();
		}

		if (position.z > (_tempMapDim.top * Level.blockSize + Level.blockSize) || position.z < (-_tempMapDim.bot * Level.blockSize)) {
			Die();
		}

		if (position.y < -10) {
			Die();
		}

		OnFixedUpdate();
	}
	
	public override void SetEditorMode() 
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}
	
	/// <summary>
	/// Turning live on plays the spawn particles, and turning it off hides the glow. Die relies on
	/// live being true.
	/// </summary>
	public override void SetLive(bool b) 
	{
		live = b;

		if (live)
		{
			if (spawnParticle != null)
				spawnParticle.Play();
		}
		else
		{
			if (glow != null)
				glow.enabled = false;
		}
	}

	void InitCharacterParams(string name)
	{
		_name = name;
	}

	
	/* Events */
	private void EatPacDot(LevelElement pacdot) 
	{
		PacDot dot = pacdot.GetComponent<PacDot>();
		// A dot counts only while it is available; deactivating it at the end keeps it from being
		// eaten twice.
		if (dot != null && dot.IsAvailable == true)
		{
			
			float currentPacDotEatTime = Time.time;
			// The sound plays only when more than 0.6 s have passed since the last dot, so a quick
			// run of dots makes one sound. The time is updated for every dot and also feeds the 5
			// s charge timeout in Update.
			if (Mathf.Abs(lastPacDotEatTime - currentPacDotEatTime) > .6f) {
				if (Application.loadedLevelName == Master.LEVEL_EDITOR_SCENE) {
					MediaManager.Instance.PlayFX("whoop");
				}
			} 
			lastPacDotEatTime = currentPacDotEatTime;

			// add timeLimit if there is a power pellet has been eaten
			if (powerpelletChargeRate > 0)
			{
				if (Application.loadedLevelName == Master.LEVEL_EDITOR_SCENE)
				{
					LevelEditor.Instance.isTapTimeExtended = true;
					LevelEditor.Instance.extendTimeLimitSprite.Play();
				}
			}
			
			if (OnEatPacDot != null)
				OnEatPacDot(pacdot);
			spawnParticle.Play();
			dot.Activate = false;
		}
	}

	public void EnablePowerPelletCharge()
	{
		// The charge is set to the pellet duration, but this class only tests whether it is
		// nonzero.
		powerpelletChargeRate = GameLogic.Instance.powerPelletDuration;
	}

	public void ActivateShield() 
	{
		
		ps_shield.gameObject.SetActive(true);
		shieldActiveTime = SHIELD_ACTIVE_TIME;

		// play clip:
		if (MediaManager.Instance != null && MediaManager.Instance.enableSoundEffect == true)
		{
			MediaManager.Instance.PlayFX("shield0");

			// The shared sound-effect source is capped at 0.2 while the shield is up, and
			// FixedUpdate restores it to 1 when the shield ends.
			AudioSource aso = MediaManager.Instance.soundEffectAudioSources[0];
			if (aso.volume > 0.2f)
				aso.volume = 0.2f;
		}

		if (audio_shield.volume < 0.2f)
		{
			audio_shield.volume = 0.2f;			
		}
		
		if (audio_shield.isPlaying == false)
		{
			audio_shield.Play();
		}
	}

	private void Escape()
	{
		// Escape happens once: the velocity is zeroed and OnEscape is raised, and afterwards Die
		// and explosions do nothing.
		if (startEscape) return;
		isTeleporting = false;

		startEscape = true;
		rigidbody.velocity = new Vector3(0, 0, 0);
		// The escape sound plays only in the prologue scene or in a prologue challenge, and never
		// for a Pooka.
		if (Application.loadedLevelName == Master.PROLOGUE_INGAME_SCENE ||
			(Data.Instance.challengedLevel != null && Data.Instance.challengedLevel.isPrologue == true)) {
			if (MediaManager.Instance != null && MediaManager.Instance.enableSoundEffect == true) {
				Pooka pooka = this as Pooka;
				if (pooka == null) {
					MediaManager.Instance.PlayFX("pac");
				}
			}
		}

		if (OnEscape != null)
			OnEscape(this);
	}

	public void Die()
	{
		// Die is ignored after an escape, when the character is already dead, or while the shield
		// is up. live is cleared first, so the rest runs at most once.
		if (startEscape) return;
		if (live == false) return;
		if (shieldActiveTime > 0.0f) return;
		live = false;

		int popIndex = 0;

		// During an explosion, the pop sound is replayed at half pitch.
		if (startExplode)
		{
			popIndex = MediaManager.Instance.PlayFX("shield0");
			if (MediaManager.Instance.audioSources.ContainsKey(popIndex))
			{
					AudioSource aso = MediaManager.Instance.audioSources[popIndex];
					aso.pitch = 0.5f;
			}
		}

		if (OnDie != null)
			OnDie(this);

		// if it is blokka, wait?
		if (iid == (int)Master.CharacterType.Blokka)
		{
			// An exploded Blokka stays visible until its pop clip ends; in every other case the
			// object is hidden at once.
			if (startExplode && MediaManager.Instance.audioSources.ContainsKey(popIndex))
			{
				AudioSource aso = MediaManager.Instance.audioSources[popIndex];
				
				StartCoroutine(_wait (aso.clip.length, delegate() {
					gameObject.SetActive(false);
				}));
			}
			else
				gameObject.SetActive(false);
		}
		else
			gameObject.SetActive(false);
	}

	private void EatFruitOrange(LevelElement fruit)
	{
		// The isPickedUp check makes each fruit count once. This handler is reached both by
		// SendMessage from Fruit and from OnCollision.
		Fruit temp_fruit = (Fruit)fruit;
		if (temp_fruit.isPickedUp) return;
		temp_fruit.OnPickedUp();
		if (onEatFruitOrange != null)
			onEatFruitOrange(this);
	}

	private void EatFruitBanana(LevelElement fruit)
	{
		Fruit temp_fruit = (Fruit)fruit;
		if (temp_fruit.isPickedUp) return;
		temp_fruit.OnPickedUp();
		if (onEatFruitBanana != null)
			onEatFruitBanana(this);

	}

	private void EatMissionTaskKey(LevelElement missionTaskKey)
	{
		if (onMissionTaskKey != null)
		{
			onMissionTaskKey(missionTaskKey);
		}
	}
	
	private void EatGhost(LevelElement ghost) 
	{
		// A ghost is eaten once: it is marked, switched off and hidden before OnEatGhost is
		// raised.
		if (((Ghost)ghost).isEaten == true) return;
		
		ghost.SetLive(false);
		ghost.gameObject.SetActive(false);
		ghost.GetComponent<Ghost>().isEaten = true; 
		
		spawnParticle.Play();
		
		if (OnEatGhost != null)
			OnEatGhost(ghost);
	}
	
	/* Collision Handler */
	private void OnCollisionEnter(Collision col) 
	{
		if (onMissionTaskKey != null)
		{
			SetLive(false);
			gameObject.SetActive(false);
		}
		
		// Drag is reset to minDrag on every contact callback; isColliding lets FixedUpdate release
		// the frozen rotation.
		rigidbody.drag = minDrag;
		isColliding = true;
		last_collision = Time.time;
		if (audio != null && audio.isPlaying == false && audio.enabled == true) 
		{
			// The bump volume scales with impact speed: 7.5 units/s gives 0.5, and 15 or more
			// gives full volume.
			audio.volume = col.relativeVelocity.magnitude / 15.0f;
			audio.pitch = 0.6f;
			audio.Play();
		}
	}
	
	private void OnCollisionExit(Collision col) 
	{
		if (onMissionTaskKey != null)
		{
			SetLive(false);
			gameObject.SetActive(false);
		}
		
		rigidbody.drag = minDrag;
		isColliding = false;
	}

	private void OnCollisionStay(Collision col)
	{
		if (onMissionTaskKey != null)
		{
			SetLive(false);
			gameObject.SetActive(false);
		}

		rigidbody.drag = minDrag;
		// Only ground and pipette contacts keep isColliding set while touching.
		if (col.gameObject.tag.Equals(Tag.Ground) || col.gameObject.tag.Equals(Tag.Pipette)) 
		{
			isColliding = true;
			OnCollision(null, col.relativeVelocity);
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		// The collider may belong to a PhysObj instead of the element itself, so the element is
		// looked up through the PhysObj when the collider has none.
		LevelElement le = col.GetComponent<LevelElement>();
		
		if (le == null)
		{
			PhysObj physobj = col.GetComponent<PhysObj>();

			if (physobj != null)
			{
				le = physobj.levelElement;
			}
		}

		if (le != null)
			OnCollision(le, rigidbody.velocity);

		if (enteredColliders.Contains(col) == false)
			enteredColliders.Add(col);
	}

	private void OnTriggerStay(Collider col) 
	{
		// find nearest available pacdots
		if (Application.loadedLevelName == Master.LEVEL_EDITOR_SCENE && powerpelletChargeRate > 0 && _foundMagnetPacDot == false)
		{
			// While a charge lasts in the editor scene, pacdots on layer 8 within MAGNET_RADIUS
			// are pulled in. The search runs until a pull is found and then waits for the charge
			// to end, which resets the flag.
			Collider[] pacdots = Physics.OverlapSphere(transform.position, MAGNET_RADIUS, 1 << 8);
			
			for (int i = 0; i < pacdots.Length; i++)
			{
				PacDot pacdot = pacdots[i].GetComponent<PacDot>();
				float dist = Vector3.Distance(transform.position, pacdot.transform.position);
				Vector3 force = (transform.position - pacdot.transform.position) * (1 / (dist * dist)) * MAGNET_STRENGTH * Time.deltaTime;
			
				pacdot.animatePacDotToMain = true;
				// Vector3.Lerp clamps its factor to 1, and 2800 × deltaTime exceeds 1 at any
				// ordinary frame rate, so each dot jumps straight onto the character.
				pacdot.transform.position = Vector3.Lerp(pacdot.transform.position, transform.position, MAGNET_STRENGTH * Time.deltaTime);

				if (_foundMagnetPacDot == false)
				{
					_foundMagnetPacDot = true;
					audio_magnet.Play();
				}
			}
		}
		else if (Application.loadedLevelName == Master.LEVEL_EDITOR_SCENE && powerpelletChargeRate == 0)
		{
			_foundMagnetPacDot = false;
		}

	}

	private void OnTriggerExit(Collider col)
	{
		enteredColliders.Remove(col);
	}


	/// <summary>
	/// Starts the explosion coroutine, which returns at once if the character has escaped.
	/// </summary>
	public void ExplodeReplay()
	{
		StartCoroutine(_Explode());
	}

	/// <summary>
	/// Explosion grows over 200 ticks spaced 0.025 s apart. Because explodeStep goes up by 1
	/// each tick, the radius grows quadratically. Blocks on layer 2 inside a quarter of that radius
	/// are thrown outward.
	/// </summary>
	private IEnumerator _Explode()
	{
		if (startEscape) yield break;

		
		int popIndex = 0; //init value;
		
		startExplode = true;
		SetLive(false);
		
		// PlayFX runs on every tick, so popIndex ends as the last sound played. After the 200th
		// tick, explodeRadius is 1+2+…+200 = 20100, so the last search radius is 5025.
		while (explodeStep < 200) {
			popIndex = MediaManager.Instance.PlayFX("shield0");
			
			explodeStep += 1.0f;
			explodeRadius += explodeStep;
			
			// Each collider found must have a grandparent carrying a Block. That block is flung
			// outward with a random whole upward speed from 4 to 15 and destroyed after 4 s.
			Collider[] col = Physics.OverlapSphere(transform.position, explodeRadius * 0.25f, 1 << 2);
			for (int i = 0; i < col.Length; i++) {
				Block block = col[i].transform.parent.parent.GetComponent<Block>();
				Vector3 direction = block.transform.position - transform.position;
				block.rigidbody.isKinematic = false;
				block.rigidbody.velocity = new Vector3(direction.x * 4f, Random.Range(4, 16), direction.z * 4f);
				block.collider.isTrigger = true;
				Destroy(block.gameObject, 4f);
			}
			
			yield return new WaitForSeconds(0.025f);
		}
				
		// no destroy
		SetLive(false);
		startExplode = false;
		startEscape = false;
		
		AudioSource aso = null;
		if (MediaManager.Instance.audioSources.ContainsKey(popIndex))
		{
			aso = MediaManager.Instance.audioSources[popIndex];
			aso.pitch = 0.5f;	
		}

		
		if (Data.Instance.challengedLevel != null)
		{
			// Completed challenge names are stored in PlayerPrefs as one comma-terminated string.
			string completed = PlayerPrefs.GetString(Data.kChallengeCompleted);
			// The leading comma makes the match cover whole names: with "a,ab," stored, the name
			// "b" is not found, because ",a,ab," does not contain ",b,".
			if (!("," + completed).Contains("," + Data.Instance.challengedLevel.name + ","))
			{
				completed += Data.Instance.challengedLevel.name;
				completed += ",";
				PlayerPrefs.SetString(Data.kChallengeCompleted, completed);
				Data.Instance.AddLevelToCompleted();
			}
		}
		
		// When a pop clip was found, the object is hidden only after that clip has finished.
		if (aso != null)
			yield return new WaitForSeconds(aso.clip.length);
		gameObject.SetActive(false);
	}

	private void PookaCollide()
	{
		// The search radius is a quarter of explodeRadius, which stays 0 until an explosion has
		// run. Each object found on layer 12 gets a punch, and its grandparent Block is thrown.
		Collider[] col = Physics.OverlapSphere(transform.position + (Vector3.up*1.0f), explodeRadius * 0.25f, 1 << 12);
		for (int i = 0; i < col.Length; i++)
		{
			iTween.PunchPosition(col[i].gameObject, iTween.Hash("time", 0.3f, "y", 0.2f));

			Block block = col[i].transform.parent.parent.GetComponent<Block>();
			Vector3 direction = block.transform.position - transform.position;
			block.rigidbody.isKinematic = false;
			block.rigidbody.velocity = new Vector3(direction.x * 4f, Random.Range(4, 16), direction.z * 4f);
			block.collider.isTrigger = true;
			Destroy(block.gameObject, 4f);
		}
	}

	public void PookaCollideReplay()
	{
		// The replay variant only plays the punch animation; no blocks are thrown.
		Collider[] col = Physics.OverlapSphere(transform.position + (Vector3.up*1.0f), explodeRadius * 0.25f, 1 << 12);
		for (int i = 0; i < col.Length; i++)
		{
			iTween.PunchPosition(col[i].gameObject, iTween.Hash("time", 0.3f, "y", 0.2f));
		}
	}

	private void OnCollision(LevelElement le, Vector3 velocity)
	{
		if (le == null)
			return;

		// The element's own collider is recorded as well; it differs from the trigger collider
		// when the element was found through a PhysObj.
		if (enteredColliders.Contains(le.collider) == false)
			enteredColliders.Add(le.collider);
		
		switch (le.iid)
		{
			case (int)Master.LevelElementType.PacDot: EatPacDot(le); break;

			case (int)Master.LevelElementType.EscalatorRt:
			case (int)Master.LevelElementType.EscalatorLt:
			case (int)Master.LevelElementType.EscalatorUp:
			case (int)Master.LevelElementType.EscalatorDn:
				// Escalators keep the current horizontal velocity and drop its vertical part.
				velocity.y = 0;
				rigidbody.velocity = velocity;
				break;
				
			case (int)Master.LevelElementType.PowerPellet: 	
				GameLogic.Instance.PowerPelletEaten(); 
				break;
			
			case (int)Master.LevelElementType.PackDoor:		
				Escape(); 
				break;
			
			case (int)Master.LevelElementType.Ghost:		
				EatGhost(le); 
				break;
			
			// Blockades take damage equal to the character's speed at contact.
			case (int)Master.LevelElementType.BlockadL:	
			case (int)Master.LevelElementType.BlockadS:		
				((Blockad)le).Collide(velocity.magnitude); 
				break;
				
			case (int)Master.LevelElementType.Key:	
				// A key is taken once, and SetAvailable(false) also hides it.
				if (((Key)le).IsAvailable == false)
					break;
				
				((Key)le).SetAvailable(false);

				if (OnKeyPickup != null)
				{
					OnKeyPickup(le);
				}
				break;
			
			case (int)Master.LevelElementType.Blokka:
				PhysObj pobj = le.GetComponent<PhysObj>();
				// A Blokka that is already taken is ignored.
				if (pobj.taken == false)
				{
					if (OnBlokkaChange != null)
					{
						OnBlokkaChange(le);
					}
				}
				break;

			case (int)Master.LevelElementType.DrakoBullet:
				// The bullet is used up only when something listens to OnDrakoBulletHit; with no
				// listener it stays available.
				if (le.IsAvailable == true)
				{
					if (OnDrakoBulletHit != null)
					{
						OnDrakoBulletHit(le);
						le.IsAvailable = false;
					}
				}
				break;


			case (int)Master.LevelElementType.Glowman:
				break;
				
			case (int)Master.LevelElementType.ShieldPellet:
				ActivateShield();
				break;

			case (int)Master.LevelElementType.OrangeFruit:
				// Fruit does nothing in the co-op and mission episodes.
				if (GameLogic.Instance.GetLevelState().MapId == Consts.COOP_EPISODE_ID ||
					GameLogic.Instance.GetLevelState().MapId == Episode.eID.Mission.ToInt())
				{
					break;
				}
				EatFruitOrange(le);
				break;

			case (int)Master.LevelElementType.BananaFruit:
				if (GameLogic.Instance.GetLevelState().MapId == Consts.COOP_EPISODE_ID ||
					GameLogic.Instance.GetLevelState().MapId == Episode.eID.Mission.ToInt())
				{
					break;
				}
				EatFruitBanana(le);
				break;

			case (int)Master.LevelElementType.MissionTaskKey:
				EatMissionTaskKey(le);
				break;
			case (int)Master.LevelElementType.DizzyPotion:
				// The dizzy count rises on every touch, even for a potion already picked up; only
				// the effect itself is guarded.
				PlayerController.Instance.AddDizzyCount();
				EnebleDizzy(le as DizzyPotion);
				break;
		}
	}


	private void EnebleDizzy(DizzyPotion potion)
	{
		if (potion.isPickedUp)
			return;
		
		potion.isPickedUp = true;
		
		StartCoroutine(_DizzyPotion(potion));
	}
	
	/// <summary>
	/// The explosion effect plays one frame later, and the dizzy time is added 0.3 s after that, so
	/// durations from several potions stack.
	/// </summary>
	private IEnumerator _DizzyPotion(DizzyPotion potion)
	{
		yield return new WaitForEndOfFrame();

		// plays boom sound and FX.
		ExplodeReplay();

		yield return new WaitForSeconds(0.3f);
		
		dizzyDuration += potion.duration;
		isDizzy = true;

		// remove dizzy-potion.
		potion.PlayPickupAnim();
				
	}
	


	/// <summary>
	/// Keys F, H, T and G each give a one-off velocity push along the facing axes and skip the rest
	/// of the step.
	/// </summary>
	protected void OnFixedUpdate()
	{
		if (Input.GetKeyDown(KeyCode.F)) {
			rigidbody.velocity += transform.forward * -25f * Time.deltaTime;
			return;
		} 

		if (Input.GetKeyDown(KeyCode.H)) {
			rigidbody.velocity += transform.forward * 25f * Time.deltaTime;
			return;
		} 

		if (Input.GetKeyDown(KeyCode.T)) {
			rigidbody.velocity += transform.right * -25f * Time.deltaTime;
			return;
		} 

		if (Input.GetKeyDown(KeyCode.G)) {
			rigidbody.velocity += transform.right * 25f * Time.deltaTime;
			return;
		} 

		// Holding R removes drag and raises the speed limit; otherwise drag is 2 and maxSpeed is
		// 2.5.
		if (Input.GetKey(KeyCode.R))
		{
			this.rigidbody.drag = 0f;
			maxSpeed = 100f;
		}
		else
		{
			this.rigidbody.drag = 2.0f;
			maxSpeed = 2.5f;
		}

		// The input force is scaled by mass and deltaTime. It is added only while the squared
		// speed is below maxSpeed; with 2.5, that means speeds below about 1.58.
		Vector3 controlledForce =  (Input.GetAxis("Vertical") * transform.forward * dragMultiplier *
			rigidbody.mass * Time.deltaTime + 
			Input.GetAxis("Horizontal") * transform.right * dragMultiplier *
		    rigidbody.mass * Time.deltaTime);

		if( rigidbody.velocity.sqrMagnitude < maxSpeed)
			rigidbody.AddForce(controlledForce, ForceMode.Force);
		// An extra downward acceleration of 500 keeps the character pressed to the ground.
		rigidbody.AddForce(new Vector3(0f, -500f, 0f), ForceMode.Acceleration);

		// Mathf.Sign returns 1 for 0, so this branch runs on every step and pushes against
		// sideways drift in proportion to minHelperAngle.
		if (Mathf.Sign(Input.GetAxis("Vertical")) != 0) {
			float relativeRight = transform.InverseTransformDirection(rigidbody.velocity).x;
			rigidbody.AddForce(minHelperAngle * relativeRight * 100f * transform.right,
			                   ForceMode.Acceleration);


			if( minHelperAngle * Mathf.Sign(Input.GetAxis("Vertical")) > -minHelperAngle && 
			   	minHelperAngle * Mathf.Sign(Input.GetAxis("Vertical")) < minHelperAngle &&
			   rigidbody.velocity.sqrMagnitude < 1E-05f) 
			{
				
				rigidbody.angularVelocity += Vector3.up * Time.fixedDeltaTime * 5.0f;
				rigidbody.rotation *= Quaternion.Euler(0f, Time.fixedDeltaTime * 5.0f, 0f);
			}
		}
	}

	/// <summary>
	/// Pausing stores the velocity and makes the body kinematic; unpausing restores both, so calls
	/// must alternate.
	/// </summary>
	public override void Pause(bool pause)
	{
		Vector3 vel = rigidbody.velocity;
		if (pause) {
			velocityBeforePause = vel; 
			rigidbody.velocity = new Vector3(0f, 0f, 0f);
			rigidbody.isKinematic = true;
		}
		else {
			rigidbody.velocity = velocityBeforePause;
			rigidbody.isKinematic = false;
		}
	}

	protected override void OnUpdate()
	{
		if (MediaManager.Instance.enableSoundEffect == true) {
			AudioSource aso = MediaManager.Instance.soundEffectAudioSources[0];
			// The shared effect volume falls with time since the last collision: 0.25 s ago gives
			// 1, and 1 s ago gives 0.25.
			aso.volume = Mathf.Clamp(((1 / (Time.time - last_collision)) / 4), 0, 1);
		}

		LayerMask mask = 1 << LayerMask.NameToLayer(Layer.BlokklandWalls);

		RaycastHit rh;

		bool isHit = Physics.Raycast(transform.position, new Vector3(-1, 0, 0), out rh, 4.0f, mask);
		if (isHit == true)
		{
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, rigidbody.velocity.z);
		}

	}

	void LateUpdate() 
	{
		// States beyond Running use RotateUpdate, which returns early while rotation is frozen;
		// otherwise the sprite turns toward the velocity here.
		if (Master.simulationState > Master.SimulationState.Running)
		{
			RotateUpdate();
			return;
		}

		// Tiny speeds keep the previous facing, so the sprite does not snap around when the
		// character stops.
		if (Mathf.Abs(rigidbody.velocity.x) >= 1E-05 || Mathf.Abs(rigidbody.velocity.z) >= 1E-05) 
		{
			rigidbody.freezeRotation = true;
				q_last = Quaternion.LookRotation(rigidbody.velocity);
		}

		// The sprite turns toward the target by at most 2400° per second.
		rot = Quaternion.RotateTowards(spriteAnim.transform.rotation, q_last, 2400.0f * Time.deltaTime);
		
		spriteAnim.transform.rotation = rot.normalized;

		if (Mathf.Abs(rigidbody.velocity.x) >= 1E-02f || Mathf.Abs(rigidbody.velocity.z) >= 1E-02f)
		{
			if (spriteAnim != null)
			{
				if (spriteAnim["run"] != null)
				{
					// The run speed follows the x speed, halved and clamped to 0–1.5 before
					// MathUtil.Lerp maps it.
					spriteAnim["run"].speed =
						MathUtil.Lerp(1.5f, 3.0f, 
						              0.75f, 1.5f, 
						              Mathf.Clamp(Mathf.Abs(rigidbody.velocity.x) * 0.5f, 0, 1.5f), true);
				}
				
				spriteAnim.CrossFade("run");
			}
		}
		else
		{
			if (spriteAnim != null)
				spriteAnim.CrossFade("idle", 8f);
		}
	}

	void RotateUpdate()
	{
		// While rotation is frozen, the sound is stopped once it is near silent, and nothing else
		// is updated.
		if (rigidbody.freezeRotation == true)
		{
			if (audio.volume <= 0.01f)
			{
				audio.Stop();
				audio.volume = 0;
			}
			return;
		}

		if (Mathf.Abs(rigidbody.velocity.x) >= 1E-02f || Mathf.Abs(rigidbody.velocity.z) >= 1E-02f) 
		{
			rigidbody.freezeRotation = true;
			q_last = Quaternion.LookRotation(rigidbody.velocity);
		}

		rot = Quaternion.RotateTowards(spriteAnim.transform.rotation, q_last, 2400.0f * Time.deltaTime);

		spriteAnim.transform.rotation = rot.normalized;
		
		if (Mathf.Abs(rigidbody.velocity.x) >= 1E-02f || Mathf.Abs(rigidbody.velocity.z) >= 1E-02f)
		{
			if (spriteAnim != null)
			{
				if (spriteAnim["run"] != null)
				{
					spriteAnim["run"].speed =
						MathUtil.Lerp(1.5f, 3.0f, 
						            0.75f, 1.5f, 
						            Mathf.Clamp(Mathf.Abs(rigidbody.velocity.x) * 0.5f, 0, 1.5f), true);
				}

				spriteAnim.CrossFade("run");
			}
		}
		else
		{
			if (spriteAnim != null)
				spriteAnim.CrossFade("idle", 8f);
		}
	}

}
