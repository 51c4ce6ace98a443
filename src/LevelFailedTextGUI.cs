/*
 * Runs the level-failed popup. Init places pacman and the ghost, sets labels and buttons, and
 * clones a lives display. Unless lives are at their maximum, it takes one life, saves, and starts
 * timers that animate the loss and hide then reshow the labels. Update scrolls the background, and
 * the first tap cuts the music and the pending timers. FixedUpdate moves the characters, and a
 * ghost collision with pacman starts the zombie and jump animations. One shared flag lets only the
 * first button press act.
 */
using UnityEngine;
using System.Collections;

public class LevelFailedTextGUI : GUIPopup 
{
	public GameObject 			go_anim_comps;
	public Transform 			pacman;
	public Transform 			ghost;
	public PackedSprite 		tiled1;
	public PackedSprite 		tiled2;
	public PackedSprite 		anim_bgr;
	public MapLifesGUI			p_MapLifesGUI;
	
	private MapLifesGUI			mapLifesGUI;
	private int					pacmanState;
	private int					ghostState;	
	private float				PACMAN_SPEED = 250.0f * Projection.HEIGHT / 480.0f / 60.0f;
	private float				GHOST_SPEED = 130.0f * Projection.HEIGHT / 480.0f / 60.0f;
	private Results				_results;
	private bool				_isTapped;
	private bool				_lifeDecreased;
	private AudioSource			_audioFailed;
	private float				bgr_anim_val;
	private bool				_isButtonPushed;	

	public void
	Init(Results results)
	{		
		this._results = results;	

		Vector3 v3;		
	
		v3 = pacman.localPosition;
		// Places both characters 240 units below half the tiled sprite height: for a height of
		// 400, y = -40.
		v3.y = tiled1.Size.y / 2.0f - 80.0f * 3;
		pacman.localPosition = v3;
		
		v3 = ghost.localPosition;
		v3.y = tiled1.Size.y / 2.0f- 80.0f * 3;
		ghost.localPosition = v3;
		
		pacmanState = 1;
		ghostState = 1;		
	
		InitLabels();
		InitButtons();
	    InitMapLifesGUI();
	}

	private void
	InitLabels()
	{
		UILabel label_text = ui.Get <UILabel> ("Text");
		label_text.Text = LocalizationStore.Get ("Key_1010");
	}

	private void
	InitButtons()
	{
		UIButtonMessage	btn_menu = ui.Get <UIButtonMessage> ("Menu_Button");
		btn_menu.Input += OnBtn_Menu_Input;
		
		UIButtonMessage	btn_restart = ui.Get <UIButtonMessage> ("Restart_Button");
		btn_restart.Input += OnBtn_Restart_Input;
	}

	private void
	InitMapLifesGUI()
	{
		// The hurt sound plays before the early return, so it also plays with full lives.
		mapLifesGUI = p_MapLifesGUI.Clone<MapLifesGUI>(ui.Get<Transform>("LevelFailed_LifesGUI"));	
		
		DataHolder.PlayHurtSound();

		_isTapped = false;
		
		//if unlimited
		if(DataHolder.Data.lives == DataHolder.MAX_LIVES)
			return;

		_lifeDecreased = false;
		
		// Marks the loss for the lives timer before the count drops, then stores the loss time and
		// saves remotely.
		Lives.ssLastTime = Lives.trueTime;
		Lives.state = Lives.LivesState.LOSE;

		DataHolder.Data.lives--;
		DataHolder.Data.LastTimeLiveLost = Lives.trueTime;

		DataProvider.Get().RemoteSave (DataHolder.Data); 

		if(DataHolder.Data.vibration == LevelCompletedGUI_ch.eVibration.enabled)
			Handheld.Vibrate();
		
		StartCoroutine("LoseLiveAfterDelay");
		StartCoroutine("HideLabelsAfterDelay");

		//sound		
		_audioFailed = GetComponent<AudioSource>();
		
		// Any AudioSource already on the object is destroyed and replaced by a new one that plays
		// the level-hurt clip.
		if (_audioFailed != null) {
			Destroy(_audioFailed);	
		}
		
		_audioFailed = this.gameObject.AddComponent<AudioSource>();
		_audioFailed.clip = SoundHolder.Instance.clip_levelhurt;
		_audioFailed.Play();
		_audioFailed.ignoreListenerVolume = true;
	}

	private void
	PositionThis()
	{
		// Keeps x and y and moves the popup to z -18.
		transform.position = new Vector3(transform.position.x, transform.position.y, -18.0f);
	}

	private void
	DestroyMusic()
	{
		if (_audioFailed != null) {
			_audioFailed.Stop();
		} else {
			PersistentSingleton<SoundController>.Instance.StopPowerFade();
		}
	}
	
	void
	Start()
	{
		// Only the ghost registers the callback; pellets in this scene do not report collisions.
		ghost.GetComponent<LevelCompletedTextGUI_ch>().SetAction(OnSceneCollide);
	}

	protected override void
	Update()
	{
		base.Update();
		
		Transform t;
		Vector3 v3;
		
		// Same scroll as the level-complete scene: speed falls to zero over 5 seconds and strips
		// wrap by 2.5 heights.
		bgr_anim_val = 1.0f - Time.timeSinceLevelLoad * 0.2f;
		if (bgr_anim_val < 0.0f)
			bgr_anim_val = 0.0f;
		
		t = tiled1.transform;
		
		v3 = t.localPosition;                
		v3.y -= 80.0f * bgr_anim_val * Time.deltaTime;
		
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
		v3.y += 1.5f * Time.deltaTime;
		if (v3.y > 5.0f)
			v3.y = 5.0f;
		t.localPosition = v3;

		// Only the first tap counts. It stops the music, the pending label hiding and the lives
		// animation. At zero lives it hides both wings and shows the restore-lives sprite and the
		// life timer.
		if(Input.GetMouseButtonDown(0))
		{
			if(_isTapped == false)
			{
				_isTapped = true;
			
				DestroyMusic();
				StopCoroutine("MusicAnimCorutine");
				StopCoroutine("HideLabelsAfterDelay");

				mapLifesGUI.Get<Animation>("Main").Stop();
			
				if(DataHolder.Data.lives == 0) 
				{
					mapLifesGUI.Get<PackedSprite>("Wings_1_0").renderer.enabled = false;
					mapLifesGUI.Get<PackedSprite>("Wings_2_0").renderer.enabled = false;
					mapLifesGUI.Get<PackedSprite>("Restore_Lives").renderer.enabled = true;
					mapLifesGUI.Get<Projection>("LifeTime").enabled = true;
				}
			}
		}
	}

	private void
	FixedUpdate()
	{
		Vector3 v3_pm;
		Vector3 v3_gh;
		
		v3_pm = pacman.localPosition;
		v3_gh = ghost.localPosition;
		
		v3_pm.y -= 80.0f * Time.deltaTime * Time.deltaTime* (bgr_anim_val + 2.0f / 3.0f);
		v3_gh.y -= 80.0f * Time.deltaTime * Time.deltaTime* (bgr_anim_val + 2.0f / 3.0f);
		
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

	private void
	OnSceneCollide(GameObject g1, GameObject g2)
	{
		// When the ghost hits pacman it turns left, its animation restarts from the beginning as
		// the zombie clip, pacman's children play the high jump, and a picker effect appears at
		// the ghost.
		if (g1.GetComponent<LevelCompletedTextGUI_ch>().type == LevelCompletedTextGUI_ch.eType.ghost) 
		{
			if(g2.GetComponent<LevelCompletedTextGUI_ch>().type == LevelCompletedTextGUI_ch.eType.pacman)
			{
				ghostState = 0;				
				
				var animation = ghost.parent.animation;
				animation.enabled = false;
				animation.enabled = true;
				
				animation.Rewind();
				animation.Play("anim_zombie_bgr");
				
				//big pacman speed				
				foreach(Transform child in pacman.parent)
				{
					child.animation.Play("pacman_jump_high");
				}
				
				PersistentSingleton<EffectsController>.Instance.AddPicker(g1.transform.position);
			}
		}
	} 

	private void
	OnBtn_Menu_Input(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && Time.timeScale > 0.0f) 
		{
			if(_isButtonPushed == false)
			{
				_isButtonPushed = true;
			
				OnMenuButton();
			}
		}
	}

	/// <summary>
	/// Stops every timer coroutine so none fires after the scene change, flags the lives GUI as
	/// shown, and loads the map.
	/// </summary>
	private void
	OnMenuButton()
	{	
		DataHolder.PlayButtonClickSound();
		
		StopCoroutine("MusicAnimCorutine");
		StopCoroutine("LoseLiveAfterDelay");
		StopCoroutine("HideLabelsAfterDelay");
		StopCoroutine("ShowLabelsAfterDelay");
        Handheld.StopActivityIndicator();
		PersistentSingleton<GUIManager>.Instance.SetLifesGUIWasActive(true);
		PersistentSingleton<GameController>.Instance.LoadMap();
	}

	private void
	OnBtn_Restart_Input(ref POINTER_INFO ptr)
	{	
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && Time.timeScale > 0.0f) 
		{
			if(_isButtonPushed == false)
			{
				_isButtonPushed = true;

				DataHolder.PlayButtonClickSound();
				// Stops the audio and the lose-life timer, calls LifesController.OnLiveStart, then
				// unloads and reloads the failed level by id.
				DestroyMusic();
				StopCoroutine("LoseLiveAfterDelay");
				LifesController.OnLiveStart();
                Handheld.StopActivityIndicator();
				PersistentSingleton<GameController>.Instance.UnloadLevel();
				PersistentSingleton<GameController>.Instance.LoadLevel(_results.LevelSaveData.id);
			}
		}
	}

	/// <summary>
	/// Starts the lives animation once after 0.3 s, then shows the labels 3.5 s after that. With
	/// HideLabelsAfterDelay hiding them at 1.7 s, the labels are gone from 1.7 s to 3.8 s.
	/// </summary>
	private IEnumerator
	LoseLiveAfterDelay()
	{
		yield return new WaitForSeconds(0.3f);
		
		if(!_lifeDecreased)
		{
			_lifeDecreased = true;
			mapLifesGUI.Get<Animation>("Main").Play();
		}
		
		yield return new WaitForSeconds(3.0f);
		
		StartCoroutine("ShowLabelsAfterDelay");
	}
	
	private IEnumerator
	HideLabelsAfterDelay()
	{
		// Stopped by the first tap, so a tap before 1.7 s keeps the labels visible.
		yield return new WaitForSeconds(1.7f);
		ui.Get<PackedSprite>("Bgr_1").renderer.enabled = false;
		ui.Get<PackedSprite>("Bgr_2").renderer.enabled = false;
		ui.Get<UILabel>("Text").renderer.enabled = false;
	}
	
	private IEnumerator
	ShowLabelsAfterDelay()
	{
		yield return new WaitForSeconds(0.5f);
		ui.Get<PackedSprite>("Bgr_1").renderer.enabled = true;
		ui.Get<PackedSprite>("Bgr_2").renderer.enabled = true;
		ui.Get<UILabel>("Text").renderer.enabled = true;
	}
}
