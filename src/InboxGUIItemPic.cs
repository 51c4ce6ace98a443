/*
 * Holds an inbox item id, set in the inspector, on a picture object.
 */
using UnityEngine;

public class InboxGUIItemPic : MonoBehaviour 
{
	public InboxItem.eItemId ItemId;
}
