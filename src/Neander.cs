/*
 * Neander is a level element whose fields pair drag limits with sprite frame rates and animation
 * speeds. It also keeps an alert timer and a flag for which sprite is showing. Pausing falls
 * through to the base behaviour.
 */
using UnityEngine;

public partial class Neander : LevelElement {

	public PackedSprite ps_explosion;
	public float alertDistance = 3f;
	public float minFPS = 5f;
	public float maxFPS = 20f;
	public PackedSprite spr_red;
	public float minAnimSpeed = 0.5f;
	public float maxAnimSpeed = 1.5f;

	[HideInInspector]
	public float minDrag;
	[HideInInspector]
	public float maxDrag;

	float dragMultiplier;
	float minHelperAngle = 20f;
	float maxSpeed;
	bool isColliding = false;

	/// <summary>
	/// Five times one sixth, about 0.83.
	/// </summary>
	float alertWaitTime = 0.1666666666666666f * 5;
	float alertTime = 0;
	bool alertSprite = false;

	GameObject activeSprite = null;
	bool isAlertEnabled = false;
	
	public override void Init()
	{
	} // end Init()

	void FixedUpdate()
	{
	} // end FixedUpdate()

	public override void SetEditorMode()
	{
	}

	public void Explode( Character c )
	{
	} // end Explode()

	public override void Pause( bool pause )
	{
		// The base call stores the flag, turns colliderContainer off while paused and turns it
		// back on when unpaused.
		base.Pause( pause );
	}

	protected void OnFixedUpdate()
	{
	} // end OnFixedUpdate()

	void Update()
	{
	} // end Update()

	protected override void OnUpdate()
	{
		base.OnUpdate();
	} // end OnUpdate()

	void EnableAlert( float fps )
	{
	} // end EnableAlert()

	void DisableAlert()
	{
	} // end DisableAlert()
}
