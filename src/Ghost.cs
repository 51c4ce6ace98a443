/*
 * Holds the tuning and per-ghost state for a ghost: shared static settings, the grid path it
 * follows, its speeds and effects, and fields for moving, waking up, fleeing and navigation. Its
 * only behaviour here is the default layer in editor mode. Character sets isEaten when it eats the
 * ghost and checks it first, so each ghost is eaten only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ghost : LevelElement 
{
	public static float WAKEUP_DISTANCE;
	public static float T_EMISSION_RATE;
	public static float T_LIFETIME;
	public static int EatenGhostWithSamePowerPellet;
	public static float FLEE_STATE_TIME = 0;

	public List<Grid> path;

	public float minSpeed;
	public float maxSpeed;

	public PackedSprite ps_sprite;

	public ParticleSystem trail;
	public ParticleSystem zzz;

	[HideInInspector]
	public bool isEaten;

	private float timeSincePreviusTarget;
	private float currentSegmentTime;
	private float pathProgress;
	private int currentTarget;
	private int previusTarget;
	private float _actSpeed;

	private bool isMovingState;
	private bool isWakeUpState;
	private bool isFlyingAwayState;
	private float fleeTimeRemaining;
	private bool isFleeInTheEnd;
	private bool isRedGhostWakedUp;
	private bool isEditor;

	private Character targetPac;
	private float flyAwayTimeStarted;
	private static int _wakedUpRedGhostCount;
	private bool spriteUpdated;
	private bool nearCharacter;

	private Grid targetGrid;
	private Grid actualGrid;
	private float followParam;
	private int[][] navMap;
	private Queue<Grid> navMapQueue;
	private float ratio;

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}
}
