// Stand-in for the game's remote save (cloud save) service: it keeps what it was given, holds
// the player's cherries, and reports no backup and no save error.
using UnityEngine;

public class DataProvider
{
	static readonly DataProvider instance = new DataProvider();

	/// <summary>The data last saved, and how many saves were made.</summary>
	public object saved;
	public int saveCount;

	public static DataProvider Get() { return instance; }

	public void RemoteSave( object data )
	{
		saved = data;
		saveCount++;
	}
}

public class CloudSaveController
{
	public class SaveData
	{
		public int cherry;
	}

	public class PlayerNetworkData
	{
		public SaveData saveData = new SaveData();
	}

	static readonly PlayerNetworkData data = new PlayerNetworkData();

	public static PlayerNetworkData GetPlayerNetworkData() { return data; }
}

public class BackFacade : MonoBehaviour
{
	public bool? IsOfflineBackup = false;
	public bool? IsSaveError = false;
}
