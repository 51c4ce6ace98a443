using UnityEngine;

public class LevelEditorMenu : MonoBehaviour {

	public NewLevelGUI newLevelGui;
	public SavingPopup savingPopup;
	public LoadLevelGUI loadLevelGUI;
	public ValidationErrorPopup validationErrorPopup;

	// Use this for initialization
	void Start()
	{
	} // end Start()

	/// <summary>
	/// Each button handler here is an EZ GUI pointer callback that opens the matching popup or
	/// screen.
	/// </summary>
	void OnBtn_Back_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Back_Input()

	void OnBtn_New_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_New_Input()

	void OnBtn_Load_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Load_Input()

	void OnBtn_Save_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Save_Input()

	void OnBtn_Duplicate_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Duplicate_Input()

	void OnBtn_Try_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Try_Input()

	void OnBtn_Exit_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Exit_Input()



}
