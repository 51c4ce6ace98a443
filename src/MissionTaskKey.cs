using UnityEngine;


public partial class MissionTaskKey : LevelElement {
	public MissionTaskKey()
	{
	} // end MissionTaskKey()

	public override void Init()
	{
	} // end Init

	public override void SetEditorMode()
	{
	} // end SetEditorMode()

	public void PlayPickupAnim()
	{
	} // end PlayPickupAnim

	/// <summary>
	/// This animation object is used by the pickup effect.
	/// </summary>
	public Animation flare;
};
