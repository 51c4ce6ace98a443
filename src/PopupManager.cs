using UnityEngine;

namespace P31RestKit
{
	/// <summary>
	/// The device's alert for messages of the server connection. The alert itself is the
	/// device's; the last message shown is kept.
	/// </summary>
	public class PopupManager
	{
		public static string lastMessage;

		public static void Popup( string message )
		{
			lastMessage = message;
			Debug.LogWarning( message );
		}
	}
}
