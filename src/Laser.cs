/*
 * A laser emitter that, while the level runs, fires a ray with a spark effect and then goes quiet.
 * Init creates a hidden LaserRoot smoke holder and a random start delay of up to 2 s.
 * LoadHashtable and OnLevelStarted start _LaserPaintLoop, which waits out the delay and then
 * loops: each shot picks a spark prefab, sets the line width, builds the ray through
 * LaserLineScaler and sleeps before the next. OnFixedUpdate counts the three timers down toward
 * zero, and MuteLaser(true) stops the sound, hides the smoke and rebuilds the ray. The loop
 * restarts itself when sound is off or the laser is out of view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Laser : LevelElement 
{
	public LineRenderer line;

	public GameObject[] sparks;

	public GameObject smoke_prefab;
	
	private GameObject spark; // the current spark object

	private float waitTime;
	private float sleepTime;
	private float lifeTime;

	private bool isSleeping;
	
	private int color;

	public List<Texture2D> textures;

	private AudioSource audio_laserloop;
	private Transform smokeparent;
	
	private Transform prevSmokeParent;
	
	private bool showSmokeNextFrame;
	
	private Transform rootTransform;
	
	private Transform prevRootTransform;

	void Update()
	{
		if (Master.simulationState != Master.SimulationState.Running)
			return;

		// Scrolling the texture by −1 per second of game time makes the beam appear to move.
		line.material.SetTextureOffset("_MainTex", new Vector2(Time.time * -1.0f, 0));
	}

	public void MuteLaser(bool mute)
	{
		if (mute == true)
		{
			// Muting sets lifeTime to 2, which keeps a running loop alive, and zeroes the sleep
			// and wait timers.
			lifeTime = 2;
			sleepTime = 0;
			waitTime = 0;
			audio_laserloop.Stop();
			showSmokeNextFrame = false;
			smokeparent.gameObject.SetActive(false);
			line.gameObject.GetComponent<LaserLineScaler>().CreateRay(transform.position, transform.right * 100, this.gameObject);
		}
	}

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}

	public void SetColor(Painter.ePaintColor i)
	{
		color = (int)i;
		// The colour is used directly as an index, so textures needs one entry for each paint
		// colour.
		line.material.mainTexture = textures[(int)i];
	}
	
	public void SetParams(float sleep, float live)
	{
		lifeTime = live;
		sleepTime = sleep;
	}
	
	public void SetSleep(float sleep)
	{
		sleepTime = sleep;
	}
	
	public void SetLife(float live)
	{
		lifeTime = live;
	}

	public void SetWait(float wait)
	{
		waitTime = wait;
	}
	
	public override void Init() 
	{
		
		base.Init();

		rootTransform = transform;
		prevRootTransform = transform;
		
		smokeparent = (Instantiate(Resources.Load(Ext.AssetBundleName(
			Master.level, "LaserRoot"))) as GameObject).transform;
		smokeparent.parent = transform;
		smokeparent.gameObject.SetActive(false);
		// Each laser gets a random start delay of 0 to 2 s.
		waitTime = Random.Range(0.0f, 2.0f);
		lifeTime = 0;
		sleepTime = 0;
		
		audio_laserloop = audio;

	}

	public override void OnLevelStarted()
	{
		// Both loops are stopped by name, which matches how they are started. The timers are
		// cleared and a new delay is drawn, and the loop restarts only on an active object, since
		// StartCoroutine needs one.
		StopCoroutine("_LaserPaintLoop");
		StopCoroutine("_LaserPaintLoop2");

		waitTime = 0;
		lifeTime = 0;
		sleepTime = 0;


		waitTime = Random.Range(0.0f, 2.0f);

		if (gameObject.activeInHierarchy)
		{
			{
				StartCoroutine("_LaserPaintLoop");
			}
		}

	}

	protected void OnFixedUpdate()
	{
		
		if (Master.simulationState != Master.SimulationState.Running)
		{
			MuteLaser(true);
			return;
		}
		
		// Each timer counts down and is held between 0 and 30.
		waitTime = Mathf.Clamp(waitTime - Time.fixedDeltaTime, 0, 30);
		lifeTime = Mathf.Clamp(lifeTime - Time.fixedDeltaTime, 0, 30);
		sleepTime = Mathf.Clamp(sleepTime - Time.fixedDeltaTime, 0, 30);
	}

	public override void LoadHashtable(Hashtable data) 
	{
		if (data.ContainsKey("angle"))
			transform.eulerAngles = new Vector3(0, int.Parse((string)data["angle"]), 0); 
		else 
			transform.eulerAngles = new Vector3(0, 0, 0);
		
		if (data.ContainsKey("lasercolor"))
		{
			SetColor((Painter.ePaintColor)int.Parse((string)data["lasercolor"]));
		}
		// The loop starts on every load, whether or not a colour is given.
		StartCoroutine("_LaserPaintLoop");
	}


	private IEnumerator _LaserPaintLoop()
	{
		if (showSmokeNextFrame == false)
			smokeparent.gameObject.SetActive(false);
		
		line.gameObject.SetActive(false);

		// The fire object is later found through a tag built from this transform's instance ID.
		int instanceID = transform.GetInstanceID();


		yield return new WaitForSeconds(waitTime);
		line.gameObject.SetActive(true);

		// Inside the loop, lifeTime 10 marks a live laser, and the loop ends only when lifeTime is
		// exactly 0.
		lifeTime = 10;
		sleepTime = 0;
		waitTime = 0;
		
		float lineWidth = 0;
		
		while (lifeTime != 0)
		{
			// A sleepTime of 0 means fire now; after a shot, sleepTime is set to 1.
			if (sleepTime <= 0)
			{
				showSmokeNextFrame = true;
				if (MediaManager.Instance != null)
				{
					if (audio_laserloop.isPlaying == false)
					{
						audio_laserloop.Play();
					}
					
					// A disabled audio source ends the loop at once.
					if (audio_laserloop.enabled == false)
					{
						yield break;
					}
					
					// The pitch rises by 0.1 for each later texture in the list: the third texture
					// plays at 1.2.
					for (int i = 0; i < textures.Count; i++)
					{
						if (textures[i] == line.material.mainTexture)
							audio_laserloop.pitch = 1 + i * 0.1f;
					}
					
				}
				
				if (spark != null)
				{
					Destroy(spark);
				}
				
				int spark_index = Random.Range(0, sparks.Length);
				spark = (GameObject)Instantiate(sparks[spark_index]);

				// lineWidth starts at 0, so the first branch sets 0.37 × 0.5 = 0.185 on the line
				// and on the scaler.
				if (lineWidth < 0.5f)
				{
					lineWidth = 0.37f * 0.5f;
					line.SetWidth(lineWidth, lineWidth);
					
					line.gameObject.GetComponent<LaserLineScaler>().SetWidth(lineWidth);
				}	
				else if (lineWidth < 1)
				{
					lineWidth = 0.37f;
					
					line.SetWidth(lineWidth, lineWidth);
					
					line.gameObject.GetComponent<LaserLineScaler>().SetWidth(lineWidth);
				}
				else
				{
					lineWidth = 1;
					
					line.SetWidth(lineWidth, lineWidth);
					
					line.gameObject.GetComponent<LaserLineScaler>().SetWidth(lineWidth);
				}
				
				spark.transform.position = transform.position;

				

				// The ray is cast 100 units along the laser's right axis and parented to the spark
				// with zero local rotation.
				GameObject g = line.gameObject.GetComponent<LaserLineScaler>().
					CreateRay(transform.position, transform.right * 100, this.gameObject);
				g.transform.parent = spark.transform;
				g.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

				
				// showSmokeNextFrame was set at the top of this shot, so here the smoke holder is
				// shown and the new ray becomes the root transform.
				if (showSmokeNextFrame)
				{
					smokeparent.gameObject.SetActive(true);
					rootTransform = g.transform;
					
					prevRootTransform = rootTransform;
					
					prevSmokeParent = smokeparent;

					showSmokeNextFrame = false;
				}
				else
				{
					if (MediaManager.Instance != null && 
					    MediaManager.Instance.enableSound == true &&
				    	smokeparent.childCount > 0)
					{
						if (GameObject.FindGameObjectWithTag("" + instanceID) != null)
						{
							GameObject Fire = GameObject.FindWithTag("" + instanceID);
							GameObject gObj = prevSmokeParent.GetChild(0).gameObject;
							
							prevSmokeParent.parent = Fire.transform;
							
							prevSmokeParent.position = 0.5f * (gObj.transform.position) + 0.5f * (transform.position);
							
							prevSmokeParent.localRotation = gObj.transform.rotation;
							
						}
					}
				}
				
				sleepTime = 1;
				
			}
			else
			{
				// sleepTime is exactly 1 right after a shot. One frame's time is taken off, and if
				// that leaves 0.5 or less, the laser's life ends.
				if (sleepTime >= 1)
				{
					sleepTime -= Time.deltaTime;
					if (sleepTime <= 0.5f)
					{
						sleepTime = 0;
						lifeTime = 0;	
					}
				}
				else
				{
					// While sleepTime is between 0.5 and 1, the spark is checked; once its prefab
					// lifetime is used up, the spark is destroyed and the laser is muted.
					if (sleepTime > 0.5f)
					{
						if (spark != null && 
						    spark.GetComponent<SawSpark>().sparkPrefabTotalLifeTime <= 0)
						{
							if (spark != null)
							{
								Destroy(spark);
							}
							spark = null;
							
							showSmokeNextFrame = false;
							MuteLaser(true);
						}
					}
				}
			}

			// The loop steps at the fixed time step. Sound turned off while the source is still
			// enabled, or CheckAbleCanSee failing, ends this run and starts a fresh loop.
			yield return new WaitForSeconds(Time.fixedDeltaTime);
			if ((MediaManager.Instance != null && MediaManager.Instance.enableSound == false && audio_laserloop.enabled == true) ||
			    ObjectPopManager.Instance.CheckAbleCanSee(gameObject, 144) == false)
			{
				lifeTime = 0;
				StartCoroutine("_LaserPaintLoop");
			}

		}
	}
}
