using UnityEngine;

public class SyncGUI : MonoBehaviour
{
	public enum eType { syncronizing, success, failed }
	/// <summary>
	/// Static, so one status is shared by every SyncGUI instance.
	/// </summary>
	public static eType _type = eType.syncronizing;

	public void Init()
	{
		InitButtons();
	}

	private void InitButtons()
	{
	}

	/// <summary>
	/// Records the state and shows only its part, the child named after it.
	/// </summary>
	public void Refresh(eType type)
	{
		_type = type;
		foreach (eType part in System.Enum.GetValues(typeof(eType)))
			transform.Find(part.ToString()).gameObject.SetActive(part == _type);
	}

	private void OnBtn_Syncronizing_Input(ref POINTER_INFO ptr)
	{
	}

	private void OnBtn_Failed_Input(ref POINTER_INFO ptr)
	{
	}

	private void OnBtn_Success_Input(ref POINTER_INFO ptr)
	{
	}
}
