using UnityEngine;

/// <summary>
/// One instance of T for the whole game: the one in the scene, or a new object made for it.
/// </summary>
public class PersistentSingleton<T> where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if( instance == null )
				instance = (T)Object.FindObjectOfType( typeof( T ) );
			if( instance == null )
			{
				GameObject go = new GameObject( typeof( T ).Name );
				Object.DontDestroyOnLoad( go );
				instance = go.AddComponent<T>();
			}
			return instance;
		}
	}
}
