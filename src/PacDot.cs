using UnityEngine;


public partial class PacDot : LevelElement {
	/// <summary>
	/// An empty constructor is needed so the type can be built as a MonoBehaviour-derived object.
	/// </summary>
	public PacDot(){}

	/// <summary>
	/// Set while a magnet pulls the dot toward the character.
	/// </summary>
	public bool animatePacDotToMain;

	/// <summary>
	/// A dot switched off is eaten: it is no longer available and no longer shown.
	/// </summary>
	public bool Activate
	{
		set
		{
			IsAvailable = value;
			gameObject.SetActive(value);
		}
	}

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
