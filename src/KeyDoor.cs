/*
 * A coloured door that a matching key opens, together with the darkness covering its room. Its
 * colour picks a texture row for the sprites in the same way as Key. OpenDoor and CloseDoor only
 * start or stop the open particles; the Block holding the door switches its colliders. The two
 * fade coroutines scale the room's Darkness objects between zero and full size while the bats
 * start or stop. Init closes the door, raises the sprites, hides any darkness with a fade-out and
 * then hides the bats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;

public class KeyDoor : LevelElement 
{
	public enum eDoorColor
	{
		eBlue		= 0,
		eRed		= 1,
		eGrey		= 2,
		eYellow		= 3,
		eGreen		= 4,
		/// <summary>
		/// eMAX is 5, one past the last colour.
		/// </summary>
		eMAX		= 5,
	}

	public GameObject roomDark_prefab;

	public ParticleSystem bats;

	public List<PackedSprite> sprites;

	[HideInInspector]
	public List<Grid> roomDarks;

	[HideInInspector]
	public List<GameObject> roomDarkObjects;

	public List<Darkness> originalDarknesses;
	
	private int color;

	public bool isOpen;

	public ParticleSystem openParticle;

	public KeyDoor.eDoorColor DoorColor
	{
		get { return (KeyDoor.eDoorColor)color; }
		set
		{
			color = (int)value;	
			ty = 0.5f - 0.125f * (float)value;
		}
	}

	public void OpenDoor()
	{
		if (openParticle == null)
			return;

		openParticle.Play();
	}

	public void CloseDoor()
	{
		if (openParticle == null)
			return;
		
		openParticle.Stop();

	}

	public void HideRoomDarkness()
	{
		StartCoroutine(_BatsFadeOut());
	}
	
	public void ShowRoomDarkness()
	{
		StartCoroutine(_BatsFadeIn());
	}
	
	private IEnumerator  _BatsFadeIn()
	{
		
		bats.gameObject.SetActive(true);
		bats.Play();
		
		// The darknesses are reset to zero scale and white before they grow.
		foreach (Darkness darkness in originalDarknesses)
		{
			if (darkness != null)
			{
				darkness.transform.localScale = Vector3.zero;
				
				MeshRenderer meshRenderer = darkness.GetComponent<MeshRenderer>();

				meshRenderer.material.color = Color.white;
			}
		}

		float startTime = Time.time;
		// They grow to full size over 0.75 s; Vector3.Lerp clamps its factor, so the last frame
		// ends exactly at full size.
		float endTime = Time.time + 0.75f;

		while (true)
		{
			foreach (Darkness darkness in originalDarknesses)
			{
				darkness.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, 
				                                             (Time.time - startTime) / (endTime - startTime));
			}

			if (Time.time >= endTime)
			{
				break;
			}
			yield return null;
		}
	}
	
	private IEnumerator _BatsFadeOut()
	{
		
		bats.Stop();
		
		float startTime = Time.time;
		float endTime = Time.time + 0.5f;
		
		while (true)
		{
			// The bats grow and the darknesses shrink over the 0.5 s.
			bats.startSize = MathUtil.Lerp(0f, 1f, 
			                               Time.time - startTime, endTime - startTime);
			
			foreach (Darkness darkness in originalDarknesses)
			{
				darkness.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, 
				                                             (Time.time - startTime) / (endTime - startTime));
			}

			if (Time.time >= endTime)
			{
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// The colour row of the sprites: their texture's vertical offset.
	/// </summary>
	private float ty
	{
		set
		{
			foreach (PackedSprite ps in sprites)
				if (ps.renderer != null)
					ps.renderer.material.mainTextureOffset = new Vector2(0, value);
		}
	}

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}

	public override void Init() 
	{
		isOpen = false;

		base.Init();
		
		for (int i = 0; i < sprites.Count; i++) 
		{
			Vector3 pos = sprites[i].transform.position;
			
			sprites[i].transform.position = new Vector3(pos.x, pos.y + Mathf.Abs(pos.y - (35f / 12.5f)), pos.z); 
		}

		float DoorDarkness = Data.Instance.SettingsStateManager.SettingsState.DoorDarkness;

		// Missing lists are replaced with empty ones, and an error is logged.
		if (roomDarkObjects == null || roomDarks == null)
		{
			roomDarkObjects = new List<GameObject>();
			roomDarks = new List<Grid>();
			Debug.LogError("Noting exists.");
		}

		// Each darkness starts hidden: its scale is zeroed now, and the fade-out that follows
		// keeps it at zero.
		if (originalDarknesses != null)
		{
			if (originalDarknesses.Count > 0)
			{

				foreach (Darkness darkness in originalDarknesses)
				{
					darkness.transform.localScale = Vector3.zero;
					darkness.GetComponent<MeshRenderer>().material.color = Color.white;
				}

				HideRoomDarkness();
			}
		}


		// The bats start hidden, at size 0, until ShowRoomDarkness runs.
		bats.gameObject.SetActive(false);
		bats.startSize = 0;
	}
	
	public override void LoadHashtable(Hashtable data)
	{
		if (data.ContainsKey("doorid"))
			DoorColor = (KeyDoor.eDoorColor)int.Parse((string)data["doorid"]);
	}
}
