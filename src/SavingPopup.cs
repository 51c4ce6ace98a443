using UnityEngine;

public class SavingPopup : MonoBehaviour {
	public GameObject saving;
	public GameObject success;
	public GameObject error;

	// Use this for initialization
	void Start()
	{
	} // end Start()

	void OnEnable()
	{
	} // end OnEnable()

	/// <summary>
	/// The outcome decides whether the success state or the error state is shown, along with the
	/// saved level id.
	/// </summary>
	public void OnSaveFinished( bool success, int levelID )
	{
	} // end OnSaveFinsished();

	void OnBtn_Dismiss_Input( ref POINTER_INFO ptr )
	{
	} // end OnBtn_Dismiss_Input()


	
}
