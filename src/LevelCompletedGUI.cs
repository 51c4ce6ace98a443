/*
 * Runs the level-complete popup. Init records the results, shows panels for the current social
 * login state, fills labels and buttons, and starts the star, shine and glow coroutines. It also
 * prepares the bouncing characters, whose falls Update turns into jump sounds. Three parallel
 * lists (characters, lastPositions, characterSigns) are read by the same index in CheckCharacters.
 * Update checks characters only after Init has filled those lists. A single _isButtonPushed flag
 * lets only the first button press of any kind act. The friends panel is skipped entirely when the
 * previous scene was the map scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelCompletedGUI : GUIPopup 
{
	public GameObject						go_anim_comps;
	public Animation						starHitAnim;		
	public List<PackedSprite>				ps_stars;
	/// <summary>
	/// Star animations, fireworks and confetti are driven by the PlayAnimations coroutines and
	/// FirstFireworksAnim; DestroyStars removes them.
	/// </summary>
	public List<LevelCompletedStarAnim>		starAnims;			//sorted by toCenter distance
	public List<Firework>					scoreFireworks;
	public List<Firework>					twoStarsFireworks;
	public PackedSprite						ps_tiled;
	public PackedSprite						ps_tiled2;	
	public PackedSprite						ps_scorebgr;
	public Renderer							s_ShineEffect1;
	public Renderer							s_ShineEffect2;
	public Renderer							glowEffect;
	public Renderer							scoreGlowEffect;
	public GameObject						go_logged_in_comp;
	public GameObject						go_logged_out_comp;
	public GameObject						go_friends_comp;
	public UIScrollList						friends_scr_list;
	public LevelCompletedFriendGUI			p_levelCompletedFriendGUI;

	public PackedSprite						ps_scoreShine;
	public ParticleSystem					leftConfetti;
	public ParticleSystem					rightConfetti;

	public Transform						Character_Friend_PacMan;
	public Transform						Character_Friend_Ordinary;
	public Transform						Character_Friend_Fat;
	public Transform						Character_Friend_GlowMan;
	public Transform						Character_Friend_Magnet;
	public Transform						Character_Friend_PetitPac;
	public Transform						Character_Friend_Strong;
	public Transform						Character_Friend_Ghost;
	public Transform						Character_Friend_Rubber;

	/// <summary>
	/// Kept in the same order as lastPositions and characterSigns.
	/// </summary>
	private List<Transform> 				characters;
	private Results							_results;
	private bool							_inited;
	private AudioSource						audio_pacjump;
	private bool							needToCheckCharacters;
	private float							lastSoundTime;
	/// <summary>
	/// Each character's local y on the previous frame, used to detect a fall of more than 10 units.
	/// </summary>
	private List<float>						lastPositions;
	/// <summary>
	/// True while a character is armed to play its jump sound. It is cleared when the sound plays
	/// and set again on a frame without a fast fall.
	/// </summary>
	private List<bool>						characterSigns;
	private bool							_isButtonPushed;	

	public void
	Init(Results results)
	{					
		characters = new List<Transform> () { Character_Friend_PacMan, Character_Friend_Ordinary, Character_Friend_Fat,
			Character_Friend_GlowMan, Character_Friend_Magnet, Character_Friend_PetitPac, Character_Friend_Strong,
			Character_Friend_Ghost, Character_Friend_Rubber };

		this.lastPositions = new List<float>();
		this.characterSigns = new List<bool>();		
		
		this._results = results;
		
		go_logged_in_comp.SetActiveRecursively(PersistentSingleton<SocialManager>.Instance.isLoggedIn);
		go_logged_out_comp.SetActiveRecursively(!PersistentSingleton<SocialManager>.Instance.isLoggedIn);

		// The friend list is refreshed only when coming from a scene other than the map; from the
		// map, the whole friends panel is hidden.
		if (PersistentSingleton<SceneStateController>.Instance.previousScene != GameController.MAP_SCENE) 
		{		
			friends_scr_list.enabled = PersistentSingleton<SocialManager>.Instance.isLoggedIn;
			friends_scr_list.Refresh();
			StartCoroutine(PersistentSingleton<ProfileController>.Instance.FixWaitingForObjects());
		} 
		else			
			go_friends_comp.SetActiveRecursively(false);

		// Removed again in OnDestroy.
		this.result.AddListener (OnResult);
				
		InitBgr();		
		InitLabels();
		InitButtons();
		
		InitEffects();		
		
		// Set before the sound and character setup below. RefreshFriends does nothing until this
		// is true.
		this._inited = true;		
		
		//sound
		audio_pacjump = this.gameObject.AddComponent<AudioSource>();
		audio_pacjump.clip = SoundHolder.Instance.clip_pacjump;
		audio_pacjump.playOnAwake = false;

		#region ===== Levels Update =====
		foreach(var transform in characters)
		{
			var character = transform.GetComponent<CharacterMove>();
			// Each character gets half the projection height measured in tiled-sprite heights,
			// plus the sound sample rate.
			character.Init(Projection.HEIGHT * 0.5f / ps_tiled.Size.y, SoundHolder.Instance.samplesPerSecond);
		}
		
		//fix friend character
		foreach(Transform ch in characters)
		{
			AddCharacter(ch.GetComponent<LevelElement>().type);
		}
		#endregion

		// Enables CheckCharacters in Update. lastPositions start at 0, so the first frame compares
		// each character against 0.
		needToCheckCharacters = true;
		lastSoundTime = 0;

		_isButtonPushed = false;
	}

	protected override void
	Update()
	{
		base.Update();

		if(needToCheckCharacters)
			CheckCharacters();
	}

	void OnDestroy()
	{
		this.result.RemoveListener (OnResult);
	}

	private void
	InitLabels()
	{
		UILabel label_level = ui.Get <UILabel> ("Level");
		UILabel label_continue_outline = ui.Get <UILabel> ("Outline_Continue");
		UILabel label_restart_outline = ui.Get <UILabel> ("Outline_Restart");
		UILabel label_title = ui.Get <UILabel> ("Title");
		UILabel label_restart = ui.Get <UILabel> ("Restart");
		UILabel label_continue = ui.Get <UILabel> ("Continue");

		//levels
		label_level.Text += DataHolder.Data.last_level_id.ToString();

		label_restart_outline.Text = label_restart.Text = LocalizationStore.Get("Key_0063");
		label_continue_outline.Text = label_title.Text = label_continue.Text = LocalizationStore.Get("Key_1002"); 

		ui.Get<UILabel> ("Facebook_Description_logged_in").Text = LocalizationStore.Get("Key_1484");
		ui.Get<UILabel> ("Facebook_Comp_logged_in").Text = LocalizationStore.Get("Key_1485");
		ui.Get<UILabel> ("Facebook_Description_logged_out").Text = LocalizationStore.Get("Key_1490");
		ui.Get<UILabel> ("Facebook_Comp_logged_out").Text = LocalizationStore.Get("Key_1491");
	}
	
	private void
	InitButtons()
	{
		UIButtonMessage	btn_menu = ui.Get <UIButtonMessage> ("Menu");
		btn_menu.Input += OnBtn_Menu_Input;
		
		UIButtonMessage	btn_restart = ui.Get <UIButtonMessage> ("Restart");
		btn_restart.Input += OnBtn_Restart_Input;
		
		UIButtonMessage	btn_continue = ui.Get <UIButtonMessage> ("Continue");
		btn_continue.Input += OnBtn_Continue_Input;	
		
		// Both social buttons, for the logged-in and logged-out panels, share one handler.
		UIButtonMessage facebookButton = ui.Get<UIButtonMessage> ("Button_Facebook_logged_in");
		facebookButton.Input += OnBtn_Facebook_Input;
		
		UIButtonMessage facebookButton2 = ui.Get<UIButtonMessage> ("Button_Facebook_logged_out");
		facebookButton2.Input += OnBtn_Facebook_Input;
	}
	
	private void
	InitBgr()
	{
		Vector2 v2;
		
		// Stretches the score background to the full projection width and keeps its height.
		v2 = ps_scorebgr.Size;
		v2.x = Projection.WIDTH;
		ps_scorebgr.Resize(v2);
	}
	
	private void
	InitEffects()
	{
		// Three stars get the full two-wave animation; any other count gets the short version,
		// which ends by destroying the stars. The shine and glow loops run alongside either one.
		if (this._results.Stars == 3) 
			StartCoroutine("PlayAnimations");
		else 
			 StartCoroutine("PlayAnimations_Low");
		
		StartCoroutine("PlayShiningEffect");
		StartCoroutine("PlayGlowEffect");
	}

	private void 
	AddCharacter(LevelElement.eElementType type)
	{	
		foreach (Transform transform in characters) 
		{
			if(transform.GetComponent<LevelElement>().type == type)
			{
				characterSigns.Add(true);
				lastPositions.Add(0);
			}
		}
	}

	/// <summary>
	/// A jump sound plays when a character drops more than 10 units in one frame while armed. It
	/// re-arms on a frame without such a drop, so each fall plays once. lastSoundTime is shared by
	/// all characters, so sounds that come close together are sped up.
	/// </summary>
	private void
	CheckCharacters()
	{
		int index = 0;
		foreach (Transform character in characters) 		
		{
			if(character.localPosition.y < lastPositions[index] - 10)
			{
				if(characterSigns[index])
				{
					// If less than half the clip length has passed since any character's last
					// sound, a pitched copy plays instead, sized to fit the gap.
					if(Time.realtimeSinceStartup - lastSoundTime < this.audio_pacjump.clip.length * 0.5f)
					{
						//computing need pitch
						float clipLength = this.audio_pacjump.clip.length;
						float needLength = Time.realtimeSinceStartup - lastSoundTime;
						// Pitch is clip length divided by time since the last sound, clamped
						// between the base pitch and 3. For a 0.6 s clip and a 0.25 s gap: 0.6 /
						// 0.25 = 2.4, so the copy lasts 0.25 s. A 0.15 s gap gives 4, clamped to
						// 3.
						float needPitch = Mathf.Clamp(clipLength / needLength, this.audio_pacjump.pitch, 3);

						// Each fast repeat makes a new child GameObject under the character,
						// removed once its sound has played.
						GameObject go_pitch = new GameObject();
						go_pitch.name = "CharacterSound_Pitch1";
						go_pitch.transform.parent = character;
						go_pitch.transform.localPosition = new Vector3(0, 0, 0);
						AudioSource _audioPitch = go_pitch.AddComponent<AudioSource>();
						_audioPitch.enabled = false;
						_audioPitch.ignoreListenerVolume = true;
						_audioPitch.enabled = true;
						_audioPitch.clip = this.audio_pacjump.clip;
						_audioPitch.pitch = needPitch;
						_audioPitch.Play();
						// Destroyed after the pitched clip's playing time, clip length divided by
						// pitch.
						Destroy(go_pitch, clipLength / needPitch);
					}
					else
					{
						character.GetComponent<AudioSource>().Play();
					}


					characterSigns[index] = false;	
					lastSoundTime = Time.realtimeSinceStartup;
				}
			}
			else
			{
				characterSigns[index] = true;
			}

			lastPositions[index] = character.localPosition.y;
			index ++;
		}
	}


	/// <summary>
	/// Runs only after Init, and never when the previous scene was the map. Logged out, it resets
	/// every friend-type character and stops. Logged in, it refreshes the list, fixes its height,
	/// shows the panel and, on a win, starts fireworks.
	/// </summary>
	public void 
	RefreshFriends()
	{
		if (PersistentSingleton<SceneStateController>.Instance.previousScene == GameController.MAP_SCENE) 
			return;

		if (!_inited)
			return;

		go_logged_in_comp.SetActiveRecursively(PersistentSingleton<SocialManager>.Instance.isLoggedIn);
		go_logged_out_comp.SetActiveRecursively(!PersistentSingleton<SocialManager>.Instance.isLoggedIn);

		friends_scr_list.enabled = PersistentSingleton<SocialManager>.Instance.isLoggedIn;		
		friends_scr_list.Refresh();		

		if (!PersistentSingleton<SocialManager>.Instance.isLoggedIn) 
		{
			#region ===== Friend Fix =====
			foreach (var characterTransform in characters) 
			{
				if(characterTransform.GetComponent<LevelElement>().type == LevelElement.eElementType.friend)
					characterTransform.GetComponent<LevelElement_Friend>().ResetFriend();
			}
			#endregion

			return;
		}
		
		//fix scroll list height
		if(PersistentSingleton<SocialManager>.Instance.friends.Count == 0)
		{
			float newHeight = 0;
			// With no friends, a list whose y is below 5 moves up by 242. For y 4 it becomes 246,
			// and a later call leaves 246 as it is, so the shift happens only once.
			if(ui.Get<UIScrollList>("Friend_List").transform.localPosition.y < 5)
				newHeight = ui.Get<UIScrollList>("Friend_List").transform.localPosition.y + 242;
			else
				newHeight = ui.Get<UIScrollList>("Friend_List").transform.localPosition.y;

			ui.Get<UIScrollList>("Friend_List").transform.localPosition = new Vector3(0, newHeight, 0);
			ui.Get<UIScrollList>("Friend_List").updateScrollbars();
		}

		go_friends_comp.SetActiveRecursively(true);		
		
		if(this._results.result == Results.Result.Win)
		{
			StartCoroutine("FirstFireworksAnim");
		}
	}
	
	/// <summary>
	/// Hides the large star and destroys the small star animations and all fireworks. The firework
	/// lists are emptied, so a later fireworks run finds none.
	/// </summary>
	private void
	DestroyStars()
	{
		ps_stars[0].renderer.enabled = false;
		
		foreach(LevelCompletedStarAnim la in starAnims)
			la.Destroy();
		
		foreach(Firework f in scoreFireworks)
			Destroy(f.gameObject);
		
		foreach(Firework f in twoStarsFireworks)
			Destroy(f.gameObject);
		scoreFireworks.Clear();
		twoStarsFireworks.Clear();
	}
		
	/// <summary>
	/// Like the other button handlers, it acts only on a release while the game is not paused. The
	/// first accepted press of any button sets _isButtonPushed, which stays set, so later presses
	/// are ignored.
	/// </summary>
	private void
	OnBtn_Menu_Input(ref POINTER_INFO ptr)
	{		
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && Time.timeScale > 0.0f) 
		{
			if(_isButtonPushed == false)
			{
				_isButtonPushed = true;

				DataHolder.PlayButtonClickSound();
			
				HandleGUIManager();
			}
		}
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

				PersistentSingleton<GameController>.Instance.RestartLevel();
			}
		}
	}
	
	private void
	OnBtn_Continue_Input(ref POINTER_INFO ptr)
	{		
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && Time.timeScale > 0.0f) 
		{
			if(_isButtonPushed == false)
			{
				_isButtonPushed = true;
			
				DataHolder.PlayButtonClickSound();

				PersistentSingleton<GameController>.Instance.ContinueLevel();
			}
		}
	}	
	
	private void
	OnBtn_Facebook_Input(ref POINTER_INFO ptr)
	{		
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && Time.timeScale > 0.0f) 
		{
			if(_isButtonPushed == false)
			{
				_isButtonPushed = true;
			
				DataHolder.PlayButtonClickSound();
			
				PersistentSingleton<GUIManager>.Instance.ShowGUIPopup(PersistentSingleton<GUIManager>.Instance.p_MainMenuFacebookGUI);
			}
		}
	}

	/// <summary>
	/// Full three-star sequence. The big star grows, then hits and shines; fireworks start unless
	/// coming from the map. After the shining time the big star hides and the small stars play in
	/// two waves. Confetti emission is turned on at the end.
	/// </summary>
	public IEnumerator 
	PlayAnimations()
	{				
		ps_stars[0].PlayAnim(0, false);
		PersistentSingleton<SoundController>.Instance.PlayStarGrow();

		yield return new WaitForSeconds(LevelCompletedStarAnim.UPDATE_TIME * LevelCompletedStarAnim.UPDATE_TIME_FACTOR_1 + LevelCompletedStarAnim.ANIM_SHINING_DELAY);

		starHitAnim.Play();
		ps_stars[0].PlayAnim(1, false);
		PersistentSingleton<SoundController>.Instance.PlayStarShine();
		PersistentSingleton<SoundController>.Instance.PlayStarHit();		

		if (PersistentSingleton<SceneStateController>.Instance.previousScene != GameController.MAP_SCENE) 
			StartCoroutine("FirstFireworksAnim");		

		yield return new WaitForSeconds(LevelCompletedStarAnim.ANIM_SHINING_TIME);
		ps_stars[0].renderer.enabled = false;
		
		foreach(LevelCompletedStarAnim star in starAnims)
			if(star != null)
				StartCoroutine(star.PlayAnim(0, true));

		// Waits twice the shining delay before the small stars' second phase.
		yield return new WaitForSeconds(LevelCompletedStarAnim.UPDATE_TIME * LevelCompletedStarAnim.UPDATE_TIME_FACTOR_1 + LevelCompletedStarAnim.ANIM_SHINING_DELAY * 2);
        
		foreach(LevelCompletedStarAnim star in starAnims)			
			if(star != null)
				StartCoroutine(star.PlayAnim(1, false));

		PersistentSingleton<SoundController>.Instance.PlayStarShine();
		PersistentSingleton<SoundController>.Instance.PlayStarHit2();
		leftConfetti.enableEmission = true;
		rightConfetti.enableEmission = true;

		yield return new WaitForSeconds(LevelCompletedStarAnim.ANIM_SHINING_TIME);
	}

	/// <summary>
	/// Short sequence for fewer than three stars. Its first wait leaves out the shining delay, and
	/// it ends with DestroyStars instead of the small-star waves.
	/// </summary>
	public IEnumerator
	PlayAnimations_Low()
	{				
		ps_stars[0].PlayAnim(0, false);		
		PersistentSingleton<SoundController>.Instance.PlayStarGrow();

		yield return new WaitForSeconds(LevelCompletedStarAnim.UPDATE_TIME * LevelCompletedStarAnim.UPDATE_TIME_FACTOR_1);

		starHitAnim.Play();
		ps_stars[0].PlayAnim(1, false);		
		PersistentSingleton<SoundController>.Instance.PlayStarShine();
		PersistentSingleton<SoundController>.Instance.PlayStarHit();		

		if (PersistentSingleton<SceneStateController>.Instance.previousScene != GameController.MAP_SCENE) 
			StartCoroutine("FirstFireworksAnim");		
		
		yield return new WaitForSeconds(LevelCompletedStarAnim.ANIM_SHINING_TIME);		
		PersistentSingleton<SoundController>.Instance.PlayStarShine();
		DestroyStars();
	}
	
	/// <summary>
	/// Fades both shine renderers from their current alpha up to 0.15 at 1 per second. It then
	/// loops forever between alpha 1 and 0.15, changing at 1/3 per second (0.6 / 1.8).
	/// </summary>
	public IEnumerator
	PlayShiningEffect()
	{
		float v = s_ShineEffect1.material.color.a;
    	
		while (v < 0.15f)
		{
			v += Time.deltaTime;
			if (v > 0.15f)
				v = 0.15f;

			s_ShineEffect1.material.color = new Color(1, 1, 1, v);
			s_ShineEffect2.material.color = new Color(1, 1, 1, v);

			yield return null;
		}

		while (true) 
		{	
			// The fall from 1 takes about 2.55 s and stops at 0.15. The following rise starts
			// again from 0 and takes 3 s.
			for (float t = 1.0f; t > 0.0f ; t -= 0.6f * Time.deltaTime / 1.8f) 
			{
				s_ShineEffect1.material.color = new Color(1, 1, 1, t);
				s_ShineEffect2.material.color = new Color(1, 1, 1, t);

				if(t <= 0.15f)
				{
					s_ShineEffect1.material.color = new Color(1, 1, 1, 0.15f);
					s_ShineEffect2.material.color = new Color(1, 1, 1, 0.15f);
					break;
				}

				yield return null;
			}
			
			for (float t = 0.0f; t < 1.0f ; t += 0.6f * Time.deltaTime / 1.8f) 
			{
				s_ShineEffect1.material.color = new Color(1, 1, 1, t);
				s_ShineEffect2.material.color = new Color(1, 1, 1, t);

				yield return null;
			}
		}
	}

	/// <summary>
	/// Loops forever through three phases on both glow materials' _Saturation. First a shrinking
	/// target from 12 down to 0.16. Then a target from 2.8 down to 0.21, with speed 0.8 above 1.5,
	/// 0.13 below 0.5 and 0.465 in between. Finally a rise phase that lowers saturation while the
	/// target climbs to 3.
	/// </summary>
	public IEnumerator
	PlayGlowEffect()
	{
		// Waits one frame before the first read of the material values.
		yield return null;

		float startSaturation = 12.0f, dstSaturation = 12.0f;

		while(true) 
		{	
			while(dstSaturation > 0.16f)
			{
				// Rate of change of the target over the last frame, subtracted from the target
				// before it is damped. On the first pass start and target are both 12, so this is
				// 0 and the target becomes 12 × 0.92 = 11.04.
				float t = (dstSaturation - startSaturation) / Time.deltaTime;
				startSaturation = glowEffect.material.GetFloat("_Saturation");
				dstSaturation = (dstSaturation - t) * 0.92f;
		
				glowEffect.material.SetFloat("_Saturation", startSaturation + startSaturation * (dstSaturation - startSaturation) * Time.deltaTime * 2);
				scoreGlowEffect.material.SetFloat("_Saturation", scoreGlowEffect.material.GetFloat("_Saturation") + scoreGlowEffect.material.GetFloat("_Saturation") * (dstSaturation - startSaturation) * Time.deltaTime * 2);
		
				yield return null;
			}
    	
			dstSaturation = 2.8f;

			float inSpeed = 0.8f;
			float outSpeed = 0.13f;

			while(dstSaturation > 0.21f)
			{
				float t = (dstSaturation - startSaturation) / Time.deltaTime;
				startSaturation = glowEffect.material.GetFloat("_Saturation");
				dstSaturation = (dstSaturation - t) * 0.995f;
		
				float speed = dstSaturation > 1.5f ? inSpeed : (dstSaturation < 0.5f ? outSpeed : (inSpeed+outSpeed)/2);
				
				glowEffect.material.SetFloat("_Saturation", startSaturation + 9*(dstSaturation - startSaturation) * Time.deltaTime * speed);
				scoreGlowEffect.material.SetFloat("_Saturation", scoreGlowEffect.material.GetFloat("_Saturation") + 8.5f*(dstSaturation - startSaturation) * Time.deltaTime * speed);
		
				yield return null;
			}
		
			while(dstSaturation < 3.0f)
			{
				// The target step grows as the target gets smaller: 0.25 below 1, 0.2 below 2,
				// 0.15 below 2.6, otherwise 0.1.
				float step = 0.1f;
				if (dstSaturation < 2.6f)
					step = 0.15f;
				if (dstSaturation < 2.0f)
					step = 0.2f;
				if (dstSaturation < 1.0f)
					step = 0.25f;
		
				glowEffect.material.SetFloat("_Saturation", glowEffect.material.GetFloat("_Saturation") - 9.0f*step*Time.deltaTime);
				scoreGlowEffect.material.SetFloat("_Saturation", scoreGlowEffect.material.GetFloat("_Saturation") - 8.5f*step*Time.deltaTime);

				dstSaturation += step;

		        yield return null;
			}
		}
	}

	/// <summary>
	/// Eight rounds alternate firework types 0 and 1. Each round starts the first firework of that
	/// type that has not played, then waits 0 to 0.15 s. After DestroyStars both lists are empty
	/// and nothing starts.
	/// </summary>
	public IEnumerator 
	FirstFireworksAnim()
	{
		int part = 0;

		for (int i = 0 ; i < 8 ; ++i) 
		{
			foreach(Firework firework in scoreFireworks)
				if (firework.type == part && !firework.IsPlayed) 
				{
					firework.StartAnim();
					break;
				}

			part ++;
			if (part==2)
				part = 0;
			
			yield return new WaitForSeconds( Random.Range(0.0f, 0.15f) );
		}

		int j = 0;
		foreach (Firework firework in twoStarsFireworks) {
			// j is raised before the test, so the 2nd, 4th and later entries start and the
			// odd-positioned ones do not.
			j ++;
			if(j%2 == 0)
				firework.StartAnim();
		}

		yield return null;
	}


	/// <summary>
	/// Waits until the level controller has jump deltas, then plays the jump clip once at its
	/// current pitch. After each delta, read as milliseconds, it replays at the next of three
	/// pitches and stops after the third. For deltas 200, 300, 250, 400 the plays come at 0, 0.2,
	/// 0.5 and 0.75 s, and the fourth delta ends the coroutine. The last pitch stays set on the
	/// source.
	/// </summary>
	public IEnumerator
	PlayPacJumpMusic()
	{
        int pitchIndex = 0;
        float[] pitches = new float[] { audio_pacjump.pitch * 1.0f, audio_pacjump.pitch * 1.66018f, audio_pacjump.pitch *2.10371f};
		List<int> deltas = PersistentSingleton<LevelController>.Instance.pacJumpDeltas;
		while(PersistentSingleton<LevelController>.Instance.pacJumpDeltas.Count == 0)
	        yield return null;

        audio_pacjump.Play();

		foreach (int delta in deltas) 
		{
            yield return new WaitForSeconds(delta / 1000.0f);
            if(pitchIndex >=pitches.Length )
                yield break;
			audio_pacjump.pitch = pitches[pitchIndex++] ;
            audio_pacjump.Play();
		}
        yield break;
	}

	/// <summary>
	/// Removes the stars and fireworks 0.7 s after being started.
	/// </summary>
	public IEnumerator
	WaitForConfetti()
	{
		yield return new WaitForSeconds(0.7f);

		DestroyStars();
	}

	/// <summary>
	/// After two frames, if the player is logged out, won, and this popup is the current one, the
	/// friends panel is hidden and nothing more happens. Otherwise the panel is parked at y 1080,
	/// refreshed after two more frames, and slid to y 0 if this popup is current.
	/// </summary>
	public IEnumerator
	WaitForResultsArrival(bool showPopup)
	{
		yield return null;
		yield return null;

		GUIPopup currentPopup = PersistentSingleton<GUIManager>.Instance.GetCurrentGUIPopup();
		if (!PersistentSingleton<SocialManager>.Instance.isLoggedIn && _results.result == Results.Result.Win && currentPopup == this) 
		{
			go_friends_comp.SetActiveRecursively(false);
			yield break;
		}
		else
		{
			go_friends_comp.SetActiveRecursively(true);	

			Vector3 pos = go_friends_comp.transform.localPosition;	
			pos.y = 1080;
			go_friends_comp.transform.localPosition = pos;
			yield return null;
			yield return null;
			
			RefreshFriends();
			
			if(currentPopup == this)		
				StartCoroutine(MovableGUI.ShowUpdate(go_friends_comp, new Vector3(go_friends_comp.transform.localPosition.x, 0, go_friends_comp.transform.localPosition.z)));
		}

		for (int i = 0; i < friends_scr_list.transform.childCount; i++) 
		{
			// Finds each list child by its index as a name, so the children must be named "0", "1"
			// and so on. Each one is shifted by the list's initial offset, set to x -65, and
			// layered at z i × 4.
			Vector3 oldPos = friends_scr_list.transform.FindChild(i.ToString()).transform.localPosition;
			oldPos.y = friends_scr_list.transform.FindChild(i.ToString()).transform.localPosition.y + friends_scr_list.initialOffset;
			oldPos.x = -65;
			oldPos.z = i * 4.0f;

			friends_scr_list.transform.FindChild(i.ToString()).transform.localPosition = oldPos;
		}

		friends_scr_list.Refresh();
		yield return null;
	}

	/// <summary>
	/// After one frame, applies the game controller's GUI properties, hiding the dead screen before
	/// and after so it ends inactive whatever that call does with it.
	/// </summary>
	public IEnumerator 
	FixWaitingForResultsArrival() 
	{
		yield return null;

		GameController gameController = PersistentSingleton<GameController>.Instance;
		GUIManager guiManager = PersistentSingleton<GUIManager>.Instance;
		guiManager.deadScreen.SetActive(false);
		
		gameController.SetGUIProperties();
		guiManager.deadScreen.SetActive(false);
	}
}
