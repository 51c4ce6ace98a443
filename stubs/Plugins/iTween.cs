// Stand-in for the iTween tweening plugin: PunchPosition nudges the object by the given amounts
// and lets it settle back over the given time; Hash builds the argument table.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 origin;
	Vector3 amount;
	float duration;
	float elapsed;

	public static Hashtable Hash( params object[] args )
	{
		Hashtable table = new Hashtable();
		for( int i = 0; i + 1 < args.Length; i += 2 )
			table[args[i]] = args[i + 1];
		return table;
	}

	static float Get( Hashtable args, string key ) { return args.ContainsKey( key ) ? System.Convert.ToSingle( args[key] ) : 0.0f; }

	public static void PunchPosition( GameObject target, Hashtable args )
	{
		iTween tween = target.AddComponent<iTween>();
		tween.origin = target.transform.localPosition;
		tween.amount = new Vector3( Get( args, "x" ), Get( args, "y" ), Get( args, "z" ) );
		tween.duration = args.ContainsKey( "time" ) ? Get( args, "time" ) : 1.0f;
		target.transform.localPosition = tween.origin + tween.amount;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01( elapsed / duration );
		transform.localPosition = origin + amount * ( 1.0f - t );
		if( t >= 1.0f )
			Destroy( this );
	}
}
