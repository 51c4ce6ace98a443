using UnityEngine;

public class NewLevelGUI : MonoBehaviour {
	/// <summary>
	/// This holds the size option picked from radio buttons 1 to 4, with option 1 as the default.
	/// </summary>
	int chosen = 1;
	public UIRadioBtn size1Rad;
	public UIRadioBtn size2Rad;
	public UIRadioBtn size3Rad;
	public UIRadioBtn size4Rad;

	// Use this for initialization
	void Start()
	{
	} // end start

	void OnBtn_Back_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Back_Input()

	void OnBtn_Create_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Create_Input()

	void On_Size1Rad_Changed( IUIObject uiobj )
	{
	} // end On_Size1Rad_Changed()

	void On_Size2Rad_Changed( IUIObject uiobj )
	{
	} // end On_Size2Rad_Changed()

	void On_Size3Rad_Changed( IUIObject uiobj )
	{
	} // end On_Size3Rad_Changed()

	void On_Size4Rad_Changed( IUIObject uiobj )
	{
	} // end On_Size4Rad_Changed()

}
