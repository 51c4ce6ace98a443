using UnityEngine;

/// <summary>
/// Makes level objects from their prefabs, found in the level bundle by element type.
/// </summary>
public class PrefabManager
{
	public static GameObject InstantiateCharacter( LevelElement.eElementType type )
	{
		return (GameObject)Object.Instantiate( Resources.Load( Ext.AssetBundleName( Master.level, type.ToString() ) ) );
	} // end InstantiateCharacter()
}
