/// <summary>
/// Small helpers and extensions shared by the scripts.
/// </summary>
public static class Ext
{
	/// <summary>
	/// The Resources path of an asset inside one of the bundle folders named in Master.
	/// </summary>
	public static string AssetBundleName( string bundle, string assetName )
	{
		return bundle + "/" + assetName;
	} // end AssetBundleName()

	/// <summary>
	/// A copy of a GUI prefab placed under parent, keeping the prefab's local place.
	/// </summary>
	public static T Clone<T>( this UnityEngine.Component original, UnityEngine.Transform parent = null ) where T : UnityEngine.Component
	{
		T clone = (T)UnityEngine.Object.Instantiate( original );
		clone.transform.SetParent( parent, false );
		clone.transform.localPosition = original.transform.localPosition;
		return clone;
	} // end Clone()

	public static int ToInt( this Episode.eID id )
	{
		return (int)id;
	} // end ToInt()
}
