using UnityEngine;

public class CameraSetupGUI : MonoBehaviour {

	// Use this for initialization
	void Start()
	{
	} // end Start()

	void Close()
	{
	} // end Close()

	/// <summary>
	/// This is an EZ GUI pointer callback that closes the camera setup.
	/// </summary>
	void OnBtn_OK_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_OK_Input()

	void OnBtn_Shot_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Shot_Input()

	public void Shot()
	{
	} // end Shot()
};
