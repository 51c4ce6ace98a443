using UnityEngine;

public class PasswordPopup : MonoBehaviour {
	public UITextField field_pwd;

	public delegate void OnSubmitDelegate();
	public delegate void OnCancelDelegate();

	/// <summary>
	/// These delegates are stored once by the setter methods and then run when OK or Back is
	/// pressed.
	/// </summary>
	OnSubmitDelegate OnSubmit;
	OnCancelDelegate OnCancel;

	// Use this for initialization
	void Start()
	{
	} // end Start()

	public void SetOnSubmitDelegate( OnSubmitDelegate onSubmit )
	{
	} // end SetOnSubmitDelegate()

	public void SetOnCancelDelegate( OnCancelDelegate onCancel )
	{
	} // end SetOnCancelDelegate()

	void OnBtn_OK_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_OK_Input()

	void OnBtn_Back_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Back_Input()

	/// <summary>
	/// Forget is a third choice, separate from submit and cancel.
	/// </summary>
	void OnBtn_Forget_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Forget_Input()
}
