using UnityEngine;

public class LevelSettingsGUI : MonoBehaviour {

	public UITextField fld_pacsToSave;
	/// <summary>
	/// Each color group remembers its own selection, and every one starts at Blue.
	/// </summary>
	Wall.eWallColor currentWallColor = Wall.eWallColor.Blue;
	Wall.eWallColor currentFloatingColor = Wall.eWallColor.Blue;
	Wall.eWallColor currentAnimColor = Wall.eWallColor.Blue;
	/// <summary>
	/// These names are filled the first time and then shared by every instance.
	/// </summary>
	static string[] colorNames = null;

	/// <summary>
	/// The index of each name here matches the level's isFullDark value, from 0 to 3.
	/// </summary>
	static string[] fullDarkNames = new string[]{ "Light", "LightWithBlokkaSpot", "FullDark", "FullDarkWithBlokkaSpot" };

	// Use this for initialization
	void Start()
	{
	} // end Start()

	void OnEnable()
	{
	} // end OnEnable()
	
	public void Close()
	{
	} // end Close()

	void OnBtn_OK_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_OK_Input()

	public void OpenSetupCamera()
	{
	} // end OpenSetupCamera()

	void OnBtn_SetupCamera_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_SetupCamera_Input()

	void OnBtn_SetupCameraSmooth_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_SetupCameraSmooth_Input()

	/// <summary>
	/// This steps through the fullDarkNames modes.
	/// </summary>
	void OnBtn_FullDark_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_FullDark_Input

	/// <summary>
	/// The Color buttons choose a color, and the Repaint buttons apply it to the level.
	/// </summary>
	void OnBtn_Wall_Color_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Wall_Color_Input()

	void OnBtn_Wall_Repaint_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Wall_Repaint_Input

	void OnBtn_Floating_Color_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Floating_Color_Input()

	void OnBtn_Floating_Repaint_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Floating_Repaint_Input

	void OnBtn_Anim_Color_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Anim_Color_Input()

	void OnBtn_Anim_Repaint_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Anim_Repaint_Input

}
