using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game mode.
/// The gameplay logic is here.
/// </summary>
public class GameMode : MonoBehaviour
{
    public int debugState;

    #region Game rules	
    /// <summary>
    /// The score a level starts with.
    /// </summary>
    public static float SCORE_START = 0;

    #region score
    /// <summary>
    /// The score for eating a dot.
    /// </summary>
    private static int SCORE_REWARD_PACDOT = 50;

    /// <summary>
    /// The score for eating a power pellet.
    /// </summary>
    private static int SCORE_REWARD_POWERPELLET = 1000;

    /// <summary>
    /// The score for eating a ghost.
    /// </summary>
    private static int SCORE_REWARD_EAT_GHOST = 1600;

    /// <summary>
    /// The score of the time bonus.
    /// </summary>
    private static int SCORE_REWARD_TIME_BONUS = 10;

    /// <summary>
    /// The bonus score for the orange fruit.
    /// </summary>
    private static int SCORE_REWARD_FRUIT_ORANGE_BONUS = 1000;

    /// <summary>
    /// The bonus score for the banana fruit.
    /// </summary>
    private static int SCORE_REWARD_FRUIT_BANANA_BONUS = 1000;

    /// <summary>
    /// The score for PacMan escaping.
    /// </summary>
    private static int SCORE_REWARD_PACMAN_ESCAPED = 5000;

    /// <summary>
    /// The score for a friend escaping.
    /// </summary>
    private static int SCORE_REWARD_PACFRIEND_ESCAPED = 2500;
    #endregion

    /// <summary>
    /// The lowest gyro sensitivity.
    /// </summary>
    public static float MIN_GYRO_SENS = 1;

    /// <summary>
    /// The highest gyro sensitivity.
    /// </summary>

    public static float MAX_GYRO_SENS = 2000;

    /// <summary>
    /// The length of a replay.
    /// </summary>
    public static float REPLAY_LENGTH = 5.0f;

    /// <summary>
    /// Because it is static, its value carries over between GameMode instances and levels until it
    /// is reassigned.
    /// </summary>
    public static float globalDragMultiplier = 0;
    #endregion
    
    #region Object reference
    /// <summary>
    /// Parents the object reference.
    /// </summary>
    public GameObject p_HUD;
	
	/// <summary>
	/// Needs a ParticleSystem component, because SetupResultsMaterials reads that system's renderer
	/// material.
	/// </summary>
	public GameObject dieEffect;
	
	public SlowmoEffect slowmoEffect;
    #endregion
		
	#region Public members
	/// <summary>
	/// The _hud.
	/// </summary>
	[NonSerialized]
	public HUD _hud;	
	
	/// <summary>
	/// The state.
	/// </summary>
	[NonSerialized]
	public eState State = eState.none;
    #endregion
	
	#region Private members
	/// <summary>
	/// The _level.
	/// </summary>
	private Level _level;
	
	/// <summary>
	/// The level save data.
	/// </summary>
	private LevelSaveData _levelSaveData;

    /// <summary>
    /// The _score.
    /// </summary>
    private float _score;
    /// <summary>
    /// The bit flag of being used stars.
    /// </summary>
    private int _starsFlag;
	
	/// <summary>
	/// The eaten pac dot count.
	/// </summary>
	private int _eatenPacDot;
	
    /// <summary>
    /// The _elapsed time.
    /// </summary>
    private float _elapsedTime;

    /// <summary>
    /// The _slow down.
    /// </summary>
    private bool _isSlowTime;

    #region Time 
    /// <summary>
    /// The _time elapse factor.
    /// </summary>
    private float _timeElapseFactor;

    /// <summary>
    /// The _ghost speed multiplier.
    /// </summary>
    private float _ghostSpeedMultiplier;
    #endregion

    #region Missions
    /// <summary>
    /// The _is mission task key completed.
    /// </summary>
    private bool _isMissionTaskKeyCompleted;
    /// <summary>
    /// The _is banana completed.
    /// </summary>
    private bool _isBananaCompleted;
    /// <summary>
    /// The _is orange completed.
    /// </summary>
    private bool _isOrangeCompleted;
	/// <summary>
	/// The _last pellet time.
	/// </summary>
	private float _lastPelletTime;
	/// <summary>
	/// The _actual pellet multiplier.
	/// </summary>
	private float _actualPelletMultiplier;

    /// <summary>
    /// The is pause end pushed.
    /// </summary>
    public bool _isPauseEndPushed = false;

    #endregion
    
    /// <summary>
    /// Every new GameMode starts with gyroscope as its tilt input.
    /// </summary>
    private eTiltType currentTiltType = eTiltType.gyroscope;

    /// <summary>
    /// The _escaped pacs.
    /// </summary>
    private List<Character> _escapedPacs;
    /// <summary>
    /// The _died pacs.
    /// </summary>
    private List<Character> _diedPacs;
	
	/// <summary>
	/// The _is pac man escaped.
	/// </summary>
	private bool _isPacManEscaped = false;	

    /// <summary>
    /// The gravity force.
    /// </summary>
    public float GravityForce = 25.0f;

    /// <summary>
    /// The sensitivity.
    /// </summary>
    public float sensitivity = 0f;

    /// <summary>
    /// The _level end timer.
    /// </summary>
    private float _levelEndTimer;

    public AudioFile audio_ambient;
    private AudioSource audio_eathost;
    private AudioSource audio_eatpellet;
    private AudioSource audio_exitdoor;

    private AudioSource _audio_source_ambient;
    private AudioSource audio_ghostchasing;
    #endregion
	
	/// <summary>
	/// The replay parameters.
	/// </summary>
	public ReplayParams replayParams = new ReplayParams();

    private float touchRadius;

    #region UI elements
    /// <summary>
    /// The _actual star count.
    /// </summary>
    private int actualStarCount;
    
    /// <summary>
    /// The completed missions.
    /// </summary>
    private List<LevelMission.eLevelMission> completedMissions;
	
	private Weather weather;
	
	int _eatenGhosts = 0;

    bool needPacManRescue = false;
    #endregion


    /// <summary>
    /// The list is created empty with the instance, so it can be added to without a null check.
    /// </summary>
    public List<DieEffectLine> dieEffectLines = new List<DieEffectLine>();


    /// <summary>
    /// Starts as none, the enum's first member, until a sound type is set.
    /// </summary>
    private GameMode.eIngameSoundType _ingameSound;

    public bool hasGhostSound;

    /// <summary>
    /// none must stay first, because it is the zero value and the starting value of _ingameSound.
    /// </summary>
    public enum eIngameSoundType
    {
        none,
        basic,
        halfway,
        opendoor,
        slowmo
    }

    /// <summary>
    /// Starts the level of the scene: records it as the level being played, starts its elements
    /// and sets the simulation running.
    /// </summary>
    public void Init(LevelSaveData levelSaveData)
    {
        _levelSaveData = levelSaveData;
        Data.Instance.challengedLevel = levelSaveData;
        _level = (Level)FindObjectOfType(typeof(Level));
        GameLogic.Instance.level = _level;
        GameLogic.Instance.GetLevelState().MapId = levelSaveData.episodeId.ToInt();
        InitLevel();
        Master.simulationState = Master.SimulationState.Running;
    }

    /// <summary>
    /// Runs once per rendered frame.
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// Runs on Unity's fixed physics step, so it can run zero or several times per rendered frame.
    /// </summary>
    void FixedUpdate()
    {
    }

    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
    }
    public void ShowJoystick(bool b)
    {
    }
    /// <summary>
    /// Raises the mission just completed event.
    /// </summary>
    /// <param name='mission'>
    /// Mission.
    /// </param>
    public void MissionJustCompleted(LevelMission.eLevelMission mission, Vector3 worldPos)
    {
    }

    private void PlayStarSound(Vector3 worldPos)
    {
    }
    /// <summary>
    /// Changes the state.
    /// </summary>
    /// <param name='newState'>
    /// New state.
    /// </param>
    public void ChangeState(eState newState)
    {
    }

    #region Init
    /// <summary>
    /// Inits the darkness.
    /// </summary>
    private void InitDarkness()
    {
    }

    /// <summary>
    /// Inits the HUD.
    /// </summary>
    private void InitHUD()
    {
    }
	
	private void CreateWeatherEffect (LevelSaveData lsd)
    {		
	}

    /// <summary>
    /// Starts every element of the level and makes it live; its characters are the active ones.
    /// </summary>
    private void InitLevel()
    {
        Level.activeCharacters = new List<Character>();
        foreach (LevelElement le in _level.elements)
        {
            le.Init();
            le.SetLive(true);
            if (le is Character)
                Level.activeCharacters.Add((Character)le);
        }
        foreach (LevelElement le in _level.elements)
            le.OnLevelStarted();
    }
	
	/// <summary>
	/// Sets the end game background.
	/// </summary>
	public void SetEndGameBackground()
    {
	}
	
	/// <summary>
	/// Sets the background materials.
	/// </summary>
	public void SetBackgroundMaterials()
    {
	}

	
	/// <summary>
	/// Sets the camera.
	/// </summary>
	/// <param name='isTutorial'>
	/// Is tutorial.
	/// </param>
	private void SetGameCamera(bool isTutorial)
    {
    }

    /// <summary>
    /// In the case of eating some item, call this method.
    /// </summary>
    public void OnEndGame()
    {
    }

    private void ReviveCharacter()
    {
    }

    /// <summary>
    /// Slowdown the time.<br />
    /// Can be activated by Mission.
    /// </summary>
    private void SlowdownTime()
    {
    }
    #endregion

    #region Replay
    private void OnReplayStart()
    {
    }

    private void OnReplayEnd()
    {
    }

    private void UpdateReplay()
    {
    }

    #endregion

    /// <summary>
    /// Raises the use item event.
    /// </summary>
    public void UseItem(Item.eID id)
    {
    }

    #region OnEat

    private void OnEatFruitOrange(LevelElement fruit)
    {
    }

    private void OnEatFruitBanana(LevelElement fruit)
    {
    }

    private void OnMissionTaskKey(LevelElement missionTaskKey)    
    {
    }

    private void OnEatGhost(LevelElement ghost)
    {                                                       
    }

    private void OnEatGhost_Replay(LevelElement ghost)
    {
    }


    private void OnKeyPickup(LevelElement le)
    {
    }

    private void OnKeyPickup_Replay(LevelElement le)
    {
    }


    private void OnBlokkaChange(LevelElement le)
    {
      }

    private void OnBlokkaChange_Replay(LevelElement pac)
    {
       }


    private void OnDrakoBulletHit(LevelElement le)
    {
      }

    private void OnDrakoBulletHit_Replay(LevelElement le)
    {
     }



    private void OnPacDotPickup(LevelElement pacdot)
    {
    }

    private void OnPacDotPickup_Replay(LevelElement pacdot)
    {
    }
    #endregion

    #region OnPac

    private void OnPacEscape(LevelElement pac)
    {
    }

    private void OnPacEscape_Replay(LevelElement pac)
    {
    }

    /// <summary>
    /// This is a coroutine, so it must be started with StartCoroutine. Calling it directly only
    /// builds the enumerator and runs nothing.
    /// </summary>
    IEnumerator SetupResultsMaterials ()
    {
		// Shader.Find returns null when the shader is not included in the build.
		Shader argb2rgba = Shader.Find ("Custom/ARGB2RGBA");
		foreach (var item in GameSetting.GUID_TO_MATERIAL)
        {
		}
		// This reads CGame.gameMode rather than this instance. It needs a Results component on the
		// HUD and a ParticleSystem on dieEffect. GetComponent returns null otherwise, and this
		// line throws.
		_hud.GetComponent<Results> ().resultEffectMat = CGame.gameMode.dieEffect.GetComponent<ParticleSystem> ().renderer.material;	
		
		// yield return 0 resumes on the next frame, and then the coroutine ends.
		yield return 0;
	}
	
    /// <summary>
    /// Raises the pac die event.
    /// </summary>
    /// <param name='pac'>
    /// Pac.
    /// </param>
    private void OnPacDie(LevelElement pac)
    {
    }

    private void OnPacDie_Replay(LevelElement pac)
    {
    }
    #endregion
    /// <summary>
    /// This property is set-only, so the current sound type cannot be read back through it.
    /// </summary>
    public GameMode.eIngameSoundType IngameSoundType
    {
        set
        {
        }
    }
    public void PlayBasicSound(GameMode.eIngameSoundType sType)
    {
    }
    public void PlayResultsSound()
    {
	}

	public void PlayPowerPelletSound() {
    }

    public void PlayDieSounds() {
    }

    private void PlaySoundEatGhost5sec() {
    }

    public void DestroyAudioEatGhost() {
    }

    public void MuteAmbient(bool mute) {
    }

    public void DestroyAmbient() {
    }

    public void PlayGhostChasingSound() {
        if (audio_ghostchasing == null)
        {
            audio_ghostchasing = gameObject.AddComponent<AudioSource>();
            audio_ghostchasing.clip = (AudioClip)Resources.Load("Sounds/ghost_chasing", typeof(AudioClip));
            audio_ghostchasing.loop = true;
        }
        audio_ghostchasing.Play();
    }

    private void StopGhostChasingSound() {
        if (audio_ghostchasing != null)
            audio_ghostchasing.Stop();
    }

    /// <summary>
    /// Reacts only to crossings of zero in the chaser count. For example, 0 to 2 starts the sound,
    /// 2 to 5 does nothing, and 5 to 0 stops it.
    /// </summary>
    public void UpdateChasingGhostSound(int oldavalue, int newvalue) {
        // _levelSaveData must be non-null here, or this line throws. When CharacterIndex is 1 or
        // hasGhostSound is false, this method neither starts nor stops the sound.
        if (_levelSaveData.CharacterIndex == 1 ||
            !hasGhostSound)
            return;

        // Stops only when the count drops to zero from above, so 3 to 1 keeps the sound playing.
        if (newvalue == 0 && oldavalue > 0)
            StopGhostChasingSound();

        // Starts only when the count rises from zero, so a second rise without a drop to 0 does
        // not replay it.
        if (newvalue > 0 && oldavalue == 0)
            PlayGhostChasingSound();
    }


	/// <summary>
	/// Replay parameters for showing 
	/// </summary>
	public class ReplayParams 
	{
		/// <summary>
		/// A replay starts inactive, with startTime and elapsedGameTime at 0.
		/// </summary>
		public bool isActive = false;
		public float startTime = 0;
		public float elapsedGameTime = 0;
		
		/// <summary>
		/// events has no initializer, so it is null until assigned.
		/// </summary>
		public List<ReplayEvent> events;
		public class ReplayEvent
		{			
			public float time;
			public Level.eLevelEvent type;
			public LevelElement gameObject;
		
			public ReplayEvent (Level.eLevelEvent _type, LevelElement _obj)
            {
			}
		}
	}	
	/// <summary>
	/// The state.
	/// </summary>
	public enum eState
	{
		/// <summary>
		/// none is first, so State and default(eState) both start at none.
		/// </summary>
		none,
		inprogress,
		paused,
		endgame,
	};
}
