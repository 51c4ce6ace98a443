using UnityEngine;


public partial class PacDot : LevelElement {
	/// <summary>
	/// An empty constructor is needed so the type can be built as a MonoBehaviour-derived object.
	/// </summary>
	public PacDot(){}

	public override void SetEditorMode()
	{
	} // end SetEditorMode()

	public override void OnLevelStarted()
	{
	} // end OnLevelStarted()

	void OnTriggerEnter(Collider coll) 
	{
	}

	void OnCollisionEnter( Collision coll )
	{
	}

}
