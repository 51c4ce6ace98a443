using UnityEngine;

/// <summary>
/// Entry point of the menus to the player's data, with the sounds they share.
/// </summary>
public class DataHolder
{
	/// <summary>
	/// Lives at this count are unlimited: losing a level takes none.
	/// </summary>
	public const int MAX_LIVES = 99;

	public static Data Data
	{
		get { return Data.Instance; }
	}

	public static void PlayButtonClickSound()
	{
		PersistentSingleton<SoundController>.Instance.PlayButtonClick();
	} // end PlayButtonClickSound()

	public static void PlayHurtSound()
	{
		PersistentSingleton<SoundController>.Instance.PlayHurt();
	} // end PlayHurtSound()
}
