/*
 * Shows the score banner over a small scene in which pacman, a ghost and pellets move and collide.
 * Init places the two characters and fills the labels, and Start registers OnSceneCollide with the
 * collision helper on each of them. Update scrolls the tiled background, and FixedUpdate moves the
 * characters by their state. Collisions flip those states and start the coroutines that reverse
 * them after a delay.
 */
using UnityEngine;
using System.Collections;

public class LevelCompletedTextGUI : GUIPopup 
{
	public GameObject			go_anim_comps;
	public Transform			pacman;
	public Transform			ghost;
	public PackedSprite			tiled1;
	public PackedSprite			tiled2;
	public PackedSprite			anim_bgr;

	/// <summary>
	/// Movement state used by FixedUpdate: 1 moves right, 0 moves left, any other value keeps x
	/// still. ghostState works the same way.
	/// </summary>
	private int					pacmanState;
	private int					ghostState;
	/// <summary>
	/// Set on the ghost's first pellet hit. It keeps the death sound from repeating and makes any
	/// later ghost collision send the ghost right.
	/// </summary>
	private bool				isGhostDead;
	/// <summary>
	/// Distance per fixed step, scaled to screen height. At a height of 480 this is 220 / 60 ≈ 3.67
	/// units per step.
	/// </summary>
	private float				PACMAN_SPEED = 220.0f * Projection.HEIGHT / 480.0f / 60.0f;
	private float				GHOST_SPEED = 110.0f * Projection.HEIGHT / 480.0f / 60.0f;
	private float				GHOST_SPEED_DEAD = 220.0f * Projection.HEIGHT / 480.0f / 60.0f;
	private Results				_results;
	private float				bgr_anim_val;

	public void
	Init(Results results)
	{		
		this._results = results;		

		Vector3 v3;		

		v3 = pacman.localPosition;
		// Puts both characters at 0.75 of the tiled sprite's height: for a height of 400, y = 400
		// × 1.5 / 2 = 300.
		v3.y = tiled1.Size.y * (1.0f+1.5f/3.0f)/2;
		pacman.localPosition = v3;
				
		v3 = ghost.localPosition;
		v3.y = tiled1.Size.y * (1.0f+1.5f/3.0f)/2;
		ghost.localPosition = v3;
		
		ghost.localScale = Vector3.one * 1.05f;		
		
		pacmanState = 1;
		ghostState = 1;		

		InitLabels();
	}

	void
	Start()
	{
		Get<ANMootComponent> ("Components").SendMessage("StartAnimation", 2);

		pacman.GetComponent<LevelCompletedTextGUI_ch>().SetAction(OnSceneCollide);
		ghost.GetComponent<LevelCompletedTextGUI_ch>().SetAction(OnSceneCollide);
		// Includes inactive children, so pellets that are switched off still get the callback.
		foreach(LevelCompletedTextGUI_ch pellet in GetComponentsInChildren<LevelCompletedTextGUI_ch>(true))
			if(pellet.type == LevelCompletedTextGUI_ch.eType.pellet)
				pellet.SetAction(OnSceneCollide);
	}

	private void
	InitLabels()
	{
		UILabel label_text = ui.Get <UILabel> ("Score_Text");
		UILabel label_text0 = ui.Get <UILabel> ("Score_Text0");
		UILabel label_score = ui.Get <UILabel> ("Score");
		
		label_text.Text = label_text0.Text = LocalizationStore.Get ("Key_1011");		
		label_score.Text = CurrencyFormatter.GetCashString (this._results.Score);
	}

	protected override void
	Update()
	{
		base.Update();
		
		Transform t;
		Vector3 v3;
		
		// Falls from 1 to 0 over the first 5 seconds after the level loads, slowing the scroll to
		// a stop.
		bgr_anim_val = 1.0f - Time.timeSinceLevelLoad * 0.2f;
		if (bgr_anim_val < 0.0f)
			bgr_anim_val = 0.0f;
		
		t = tiled1.transform;
		
		v3 = t.localPosition;                
		v3.y -= 80.0f * bgr_anim_val * Time.deltaTime;
		
		// A strip that passes half its height below the origin jumps up by 2.5 heights and keeps
		// cycling.
		if (v3.y < -tiled1.Size.y / 2.0f) 
			v3.y += tiled1.Size.y * 2.5f;
		
		t.localPosition = v3;

		t = tiled2.transform;
		v3 = t.localPosition;

		v3.y -= 80.0f * bgr_anim_val * Time.deltaTime;

		if (v3.y < -tiled2.Size.y / 2.0f) 
			v3.y += tiled2.Size.y * 2.5f;

		t.localPosition = v3;

		t = anim_bgr.transform;
		v3 = t.localPosition; 
		// Drifts up at 1.5 units per second and stops at y 5.
		v3.y += 1.5f * Time.deltaTime;
		if (v3.y > 5.0f)
			v3.y = 5.0f;
		t.localPosition = v3;
	}

	private void
	FixedUpdate()
	{
		Vector3 v3_pm;
		Vector3 v3_gh;

		v3_pm = pacman.localPosition;
		v3_gh = ghost.localPosition;	
		
		// Vertical drift uses the fixed step squared, scaled by the background speed plus 2/3, so
		// it keeps going at 2/3 strength after the scroll stops.
		v3_pm.y -= 80.0f * Time.deltaTime * Time.deltaTime * (bgr_anim_val + 2.0f / 3.0f);
		v3_gh.y -= 80.0f * Time.deltaTime * Time.deltaTime * (bgr_anim_val + 2.0f / 3.0f);
		
		if (pacmanState == 1) 
			v3_pm.x += PACMAN_SPEED;
		else 
			if (pacmanState == 0) 
				v3_pm.x -= PACMAN_SPEED;
		
		if (ghostState == 1) 
			v3_gh.x += GHOST_SPEED;
		else 
			if (ghostState == 0) 
				v3_gh.x -= GHOST_SPEED;
		
		pacman.localPosition = v3_pm;
		ghost.localPosition = v3_gh;
	}

	/// <summary>
	/// g1 is the object whose trigger fired and g2 is the other one. Pacman hitting a pellet turns
	/// it left for 0.08 s. The ghost hitting a pellet turns it left, hides the pellet and starts
	/// its dead state. Every pellet hit adds a picker effect at the pellet.
	/// </summary>
	private void
	OnSceneCollide(GameObject g1, GameObject g2)
	{
		if (g1.GetComponent<LevelCompletedTextGUI_ch>().type == LevelCompletedTextGUI_ch.eType.pellet) 
		{
			if(g2.GetComponent<LevelCompletedTextGUI_ch>().type == LevelCompletedTextGUI_ch.eType.pacman) 
			{
				pacmanState = 0;			
				PersistentSingleton<SoundController>.Instance.PlayPacEat();			
				StartCoroutine("InvertPacmanSpriteCorutine");
			}
			if(g2.GetComponent<LevelCompletedTextGUI_ch>().type == LevelCompletedTextGUI_ch.eType.ghost)
			{
				ghostState = 0;	
				if(!isGhostDead)
				{
					isGhostDead = true;
					PersistentSingleton<SoundController>.Instance.PlayPacDead();
				}

				g1.SetActiveRecursively(false);
				
				StartCoroutine("ZombieCorutine");
			}
			
			PersistentSingleton<EffectsController>.Instance.AddPicker(g1.transform.position);			
		}		
		
		if (g1.GetComponent<LevelCompletedTextGUI_ch>().type == LevelCompletedTextGUI_ch.eType.ghost)
		{
			// The ghost turns right again when pacman hits it while it is not moving left, or on
			// any collision once it is dead.
			if( (g2.GetComponent<LevelCompletedTextGUI_ch>().type == LevelCompletedTextGUI_ch.eType.pacman && ghostState != 0) || isGhostDead)
			  
			{
				ghostState = 1;				
				PersistentSingleton<SoundController>.Instance.PlayGhostStart();
				g1.GetComponent<Animation>().Play("anim_ghost_bgr_state");				
			}
		}
	}

	#region ===== Coroutines =====
	private IEnumerator
	ZombieCorutine()
	{		
		// pacman's parent animation restarts only when it is not already playing. It is disabled
		// for one frame, re-enabled and rewound, then every child plays the high jump.
		ghost.parent.parent.animation.Play("anim_ghost_dead_state");
		
		var anim = pacman.parent.animation;
		
		if(!anim.isPlaying)
		{	
			anim.enabled = false;
			yield return null;
			anim.enabled = true;			
			anim.Rewind();
			
			foreach(Transform child in pacman.parent)
			{
				child.animation.Play("pacman_jump_high");
			}
		}
				
		yield break;
	}

	/// <summary>
	/// After 0.08 s pacman heads right again. If the ghost is alive and its animation has stopped,
	/// the ghost also heads right and its background animation restarts after one disabled frame.
	/// </summary>
	private IEnumerator
	InvertPacmanSpriteCorutine()
	{
		yield return new WaitForSeconds(0.08f);
		
		pacmanState = 1;
		
		foreach(Transform child in pacman.parent)
		{
			child.animation.Play("pacman_open_close");
		}
		
		var anim = ghost.parent.parent.animation;
		
		if(!isGhostDead && !anim.isPlaying)
		{
			ghostState = 1;
			anim.enabled = false;
			yield return null;
			anim.enabled = true;
			
			anim.Play("anim_ghost_bgr");			
		}
	}
	#endregion
}
