/*
 * The exit door. It counts the characters that escape through it against a target, shows that
 * count by moving the counter sprite's pixel bounds, and starts fireworks once the target is met.
 * Setting isOpen to true sends a light toward the exit trigger that fades as it goes; if the door
 * closes early, the light is cut off and a bell plays. PacmanEscaped plays the pipe effect and
 * hides the pipe when its animation ends. SetEscapedPacsMax must be given a nonzero value before
 * any escape is counted, because the label divides by it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using P31RestKit;

public class Door : LevelElement 
{
	public PackedSprite pacman;

	public PackedSprite ps_escaped_pipe;

	private List<Character> escapedPacs = new List<Character>();
	
	private int escapedPacsMax;
	
	public Collider exitTrigger;
	
	public GameObject shine;
	
	public GameObject heaven;
	
	public List<Firework> fireworks;
	
	private bool _isOpen;
	
	public bool isOpen
	{
		set
		{
			_isOpen = value;
			
			// play move light animation when the door is opened
			if (value == true)
			{
				StartCoroutine(_MoveLight());
			}
		}
	}

	public void OpenDoor()
	{
		isOpen = true;
	}

	public void CloseDoor()
	{
		isOpen = false;
	}

	/// <summary>
	/// Waits for the pipe's escape animation, then hides the pipe.
	/// </summary>
	private IEnumerator _Disable()
	{
		yield return null;
		while (ps_escaped_pipe.animation != null && ps_escaped_pipe.animation.isPlaying)
			yield return null;
		ps_escaped_pipe.gameObject.SetActive(false);
	}

	public void PacmanEscaped(bool escaped)
	{
		Debug.Log(escaped);
		if (ps_escaped_pipe != null && escaped == true)
		{
			AudioSource aso = ps_escaped_pipe.GetComponent<AudioSource>();
			if (aso != null)
				aso.Play();
			ps_escaped_pipe.Play();
			ps_escaped_pipe.animation.Play();

			StartCoroutine(_Disable());
		}
	}

	public override void Init() 
	{
		base.Init();

		// On the top menu or in the co-op episode, the counter sprite gets fixed pixel bounds.
		if (HomeMenuController.isTopMenu || GameLogic.Instance.GetLevelState().MapId == Consts.COOP_EPISODE_ID)
		{
			pacman.pixelBounds.xMin = 255;
			pacman.pixelBounds.yMin = 69;
			pacman.pixelBounds.xMax = 318;
			pacman.pixelBounds.yMax = 101;
		}
	}
	
	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}
	
	public void SetEscapedPacsMax(int pMax) 
	{
		escapedPacsMax = pMax;
	}
	
	/// <summary>
	/// The heaven and exit-trigger children are rotated about x by the negative of the door's y
	/// angle.
	/// </summary>
	public override void SetRotation()
	{
		heaven.transform.localRotation = Quaternion.Euler(new Vector3(-transform.eulerAngles.y, 0, 0));
		exitTrigger.transform.localRotation = Quaternion.Euler(new Vector3(-transform.eulerAngles.y, 0, 0));
	}
	
	private void SetEscapedCountLabel() 
	{
		// Below 10 escapes, xMin is the sprite's width divided by the target, times the count;
		// from 10 escapes on, it is fixed.
		if (pacman != null)
		if (escapedPacs.Count < 10)
			pacman.pixelBounds.xMin = (pacman.pixelBounds.width / escapedPacsMax) * (escapedPacs.Count);
		else
			pacman.pixelBounds.xMin = 262;
		
		// Reaching the target starts both fireworks, so the list needs at least two entries.
		// Removing an escape and adding it again starts them once more.
		if (escapedPacs.Count >= escapedPacsMax)
		{
			fireworks[0].gameObject.SetActive(true);
			fireworks[1].gameObject.SetActive(true);
			StartCoroutine(_Fireworks());
		}
	}
	
	public void AddEscapedPacMan(Character c) 
	{
		
		// Each character is counted once.
		if (escapedPacs.Contains(c) == false)
		{
			escapedPacs.Add(c);
			SetEscapedCountLabel();
		}
	}
	
	public void RemoveEscapedPacMan(Character c) 
	{
		if (escapedPacs.Contains(c) == true)
		{
			escapedPacs.Remove(c);
			SetEscapedCountLabel();
		}
	}
	
	private IEnumerator _MoveLight() 
	{
		shine.SetActive(true);
		
		// t runs from 1 to 16 at 2 per second, about 7.5 s in all. x and z ease out, y moves
		// linearly, and the alpha fades from t = 10 to t = 16.
		float t = 1;
		
		float startX = shine.transform.position.x;
		float startY = shine.transform.position.y;
		// The end z is the negative of the start z: starting at x 4 with the exit at x 10 gives a
		// start z of 12 and an end z of −12.
		float startZ = -(shine.transform.position.x - exitTrigger.transform.position.x) * 2;
		
		float endX = exitTrigger.transform.position.x;
		float endY = exitTrigger.transform.position.y;
		float endZ = -(endX - startX) * 2;
		
		Material mtrl = shine.GetComponent<MeshRenderer>().material;
		
		while (t <= 16) 
		{
			t += 2 * Time.deltaTime;
			float y = MathUtil.Lerp(startY, endY, t / 16);
			float x = MathUtil.ExpoOut(startX, endX, t / 16);
			float z = MathUtil.ExpoOut(startZ, endZ, t / 16);
			shine.transform.position = new Vector3(x, y, z);
			if (t >= 10)
			{
				Color c = mtrl.color;
				c.a = 1 - ((t - 10) / 6);
				mtrl.color = c;
			}
			
			// 커튼이 차단한 후 딩령 소리.
			if (2 <= t && t < 3)
			{
				// The door state is checked only while t is between 2 and 3, roughly 0.5 to 1 s
				// after opening; if the door is closed by then, the light hides, the bell plays
				// and the loop ends.
				if (!_isOpen)
				{
					shine.SetActive(false);
					if (MediaManager.Instance != null)
						MediaManager.Instance.PlayFX("bell");
					break;
				}
			}
			yield return null;
		}
	}
	
	private IEnumerator _Fireworks()
	{
		// Twenty rounds of alternating fireworks, 0.5 s apart, run for about 20 s in all.
		int cnt = 0;
		while (cnt < 20)
		{
			fireworks[0].Play();
			MediaManager.Instance.PlayFX("firecracker0");
			
			yield return new WaitForSeconds(.5f);
			
			fireworks[1].Play();
			MediaManager.Instance.PlayFX("firecracker2");
			
			yield return new WaitForSeconds(.5f);
			cnt += 1;
		}
	}
}
