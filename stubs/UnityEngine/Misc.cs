// Stand-in for Unity's Time, Input, Application, Debug, Resources, PlayerPrefs, Handheld, the yield
// instructions, the inspector attributes and the small enums the scripts use. The host sets input
// and application state through the members marked "host".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static float timeScale = 1.0f;
		public static float realtimeSinceStartup;
		public static float timeSinceLevelLoad;
		public static int frameCount;

		internal static void Advance( float dt )
		{
			frameCount++;
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1.0f;
			frameCount = 0;
		}
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> keysDown = new Dictionary<KeyCode, int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<int, int> buttonsDown = new Dictionary<int, int>();

		/// <summary>host: holds a key down from the next frame on, or releases it.</summary>
		public static void SetKey( KeyCode key, bool down )
		{
			if( !down )
				keysDown.Remove( key );
			else if( !keysDown.ContainsKey( key ) )
				keysDown[key] = Time.frameCount + 1;
		}

		/// <summary>host: sets an axis such as "Horizontal" or "Vertical" (-1 to 1).</summary>
		public static void SetAxis( string name, float value ) { axes[name] = value; }

		/// <summary>host: presses a mouse button (a touch) for the next frame.</summary>
		public static void Click( int button = 0 ) { buttonsDown[button] = Time.frameCount + 1; }

		public static bool GetKey( KeyCode key ) { return keysDown.ContainsKey( key ); }
		public static bool GetKeyDown( KeyCode key ) { int f; return keysDown.TryGetValue( key, out f ) && f == Time.frameCount; }
		public static float GetAxis( string name ) { float v; return axes.TryGetValue( name, out v ) ? v : 0.0f; }
		public static bool GetMouseButtonDown( int button ) { int f; return buttonsDown.TryGetValue( button, out f ) && f == Time.frameCount; }

		internal static void EndFrame()
		{
			foreach( int b in new List<int>( buttonsDown.Keys ) )
				if( buttonsDown[b] <= Time.frameCount )
					buttonsDown.Remove( b );
		}

		internal static void Reset()
		{
			keysDown.Clear();
			axes.Clear();
			buttonsDown.Clear();
		}
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class Application
	{
		/// <summary>host: the name of the scene being played.</summary>
		public static string loadedLevelName = "";
		/// <summary>host: the platform the game believes it runs on.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>Set once Quit has been called.</summary>
		public static bool quitRequested;
		/// <summary>The last address OpenURL was given.</summary>
		public static string lastOpenedURL;

		public static void Quit() { quitRequested = true; }
		public static void OpenURL( string url ) { lastOpenedURL = url; }
		public static void LoadLevel( string name ) { loadedLevelName = name; Time.timeSinceLevelLoad = 0; }

		internal static void Reset()
		{
			loadedLevelName = "";
			platform = RuntimePlatform.LinuxPlayer;
			quitRequested = false;
			lastOpenedURL = null;
		}
	}

	public static class Handheld
	{
		/// <summary>How many times the device was asked to vibrate.</summary>
		public static int vibrations;
		public static void Vibrate() { vibrations++; }
		public static void StopActivityIndicator() { }
	}

	public static class Debug
	{
		/// <summary>host: receives every message; by default it drops them (exceptions also go to stderr).</summary>
		public static Action<string> log = message => { };

		public static void Log( object message ) { log( "" + message ); }
		public static void LogWarning( object message ) { log( "Warning: " + message ); }
		public static void LogError( object message ) { log( "Error: " + message ); }

		public static void LogException( Exception e )
		{
			log( "Exception: " + e );
			Console.Error.WriteLine( e );
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>host: registers an asset (a prefab is marked as one) under its Resources path.</summary>
		public static void Register( string path, Object asset )
		{
			if( asset is GameObject || asset is Component )
				Player.Prefab( asset );
			assets[path] = asset;
		}

		public static Object Load( string path ) { return Load( path, typeof( Object ) ); }

		/// <summary>
		/// Returns what was registered under the path (asked for a component type, that component
		/// of a registered prefab); missing art (a texture, clip or material)
		/// comes back as a blank placeholder, anything else missing as null.
		/// </summary>
		public static Object Load( string path, Type type )
		{
			Object found;
			if( assets.TryGetValue( path, out found ) && type.IsInstanceOfType( found ) )
				return found;
			if( found is GameObject && typeof( Component ).IsAssignableFrom( type ) )
				return ( (GameObject)found ).GetComponent( type );
			if( type == typeof( Texture2D ) || type == typeof( Texture ) || type == typeof( AudioClip ) || type == typeof( Material ) )
			{
				Object blank = (Object)Activator.CreateInstance( type == typeof( Texture ) ? typeof( Texture2D ) : type );
				blank.name = path;
				return blank;
			}
			return null;
		}

		internal static void Reset() { assets.Clear(); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString( string key, string defaultValue = "" ) { object v; return prefs.TryGetValue( key, out v ) && v is string ? (string)v : defaultValue; }
		public static void SetString( string key, string value ) { prefs[key] = value; }
		public static float GetFloat( string key, float defaultValue = 0 ) { object v; return prefs.TryGetValue( key, out v ) && v is float ? (float)v : defaultValue; }
		public static void SetFloat( string key, float value ) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds( float seconds ) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage( AttributeTargets.Method, AllowMultiple = true )]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu( string name ) { }
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent( Type type ) { }
	}

	[AttributeUsage( AttributeTargets.Class )]
	public sealed class ExecuteInEditMode : Attribute { }
}
