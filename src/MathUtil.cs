using UnityEngine;

/// <summary>
/// Interpolation helpers.
/// </summary>
public static class MathUtil
{
	/// <summary>
	/// Linear interpolation from a to b by t, with t clamped to 0..1.
	/// </summary>
	public static float Lerp( float a, float b, float t )
	{
		return Mathf.Lerp( a, b, t );
	} // end Lerp()

	/// <summary>
	/// Linear interpolation from a to b over a span of time: t runs from 0 to length.
	/// </summary>
	public static float Lerp( float a, float b, float t, float length )
	{
		return Mathf.Lerp( a, b, t / length );
	} // end Lerp()

	/// <summary>
	/// Maps value from the range inMin..inMax onto outMin..outMax; clamp keeps it inside.
	/// </summary>
	public static float Lerp( float outMin, float outMax, float inMin, float inMax, float value, bool clamp )
	{
		float t = ( value - inMin ) / ( inMax - inMin );
		if( clamp )
			t = Mathf.Clamp01( t );
		return outMin + ( outMax - outMin ) * t;
	} // end Lerp()

	/// <summary>
	/// Exponential ease-out from a to b by t (0..1): fast at first, settling at b.
	/// </summary>
	public static float ExpoOut( float a, float b, float t )
	{
		t = Mathf.Clamp01( t );
		return a + ( b - a ) * ( t >= 1.0f ? 1.0f : 1.0f - Mathf.Pow( 2.0f, -10.0f * t ) );
	} // end ExpoOut()
}
