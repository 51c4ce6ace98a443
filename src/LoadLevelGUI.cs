/*
 * Backs the level-loading dialog. It holds status labels for fetching levels, for errors and for
 * loading, and a scroll list built from a radio-button item prefab. It also has two radio buttons
 * for ID or index mode and a text field for a typed value.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadLevelGUI : MonoBehaviour {

	public GameObject gettingLevelsLabel;
	public GameObject errorLabel;
	public GameObject loadingLabel;

	public UIScrollList scrollList;
	public UIRadioBtn listItem_prefab;

	int selectedID;

	public UIRadioBtn btn_IDMode;
	public UIRadioBtn btn_IndexMode;

	public UITextField field_Specify;

	/// <summary>
	/// Maps one int to another. It is created along with the dialog, so it starts empty and is
	/// never null.
	/// </summary>
	Dictionary<int, int> indexes = new Dictionary<int, int>();


	void OnEnable()
	{
	} // end OnEnable()

	void FillListWithIDs()
	{
	} // end FillListWithIDs()

	void FillListWithIndexes()
	{
	} // end FillListWithIndexes()

	void OnLevelsLoaded( bool success )
	{
	} // end OnLevelsLoaded();

	void OnField_Specify_Commit( IKeyFocusable field )
	{
	} // end OnField_Specify_Commit();

	void On_Changed( IUIObject uiobj )
	{
	} // end On_Changed()

	void On_IDMode_Changed( IUIObject uiobj )
	{
	} // end On_IDMode_Changed()

	void On_IndexMode_Changed( IUIObject uiobj )
	{
	} // end On_IndexMode_Changed()

	void OnBtn_Load_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Load_Input

	void OnBtn_Back_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Back_Input()

}
