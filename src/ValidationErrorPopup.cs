using UnityEngine;

public class ValidationErrorPopup : MonoBehaviour
{
	void Start()
	{
	} // end Start()

	public void SetErrorMessage(string msg)
	{
	} // end SetErrorMessage()

	void OnBtn_Dismiss_Input(ref POINTER_INFO ptr)
	{
	} // end OnBtn_Dismiss_Input()
} // end class
