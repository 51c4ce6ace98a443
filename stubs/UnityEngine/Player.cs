// The small player loop that plays Unity's part: the host builds a scene in code, then steps
// frames. Each frame sends Awake/OnEnable/Start to new behaviours, runs the fixed steps
// (FixedUpdate, rigidbodies, trigger contacts), Update, coroutines, LateUpdate, end-of-frame
// coroutines and the destroys that are due.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> Scene = new List<GameObject>();
		internal static bool started;
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static float fixedAccumulator;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Empties the scene and resets time, input and the stand-in's registries.
		/// </summary>
		public static void Reset()
		{
			foreach( GameObject go in Scene.ToArray() )
				DestroyNow( go );
			Scene.Clear();
			pendingDestroys.Clear();
			fixedAccumulator = 0;
			started = false;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Resources.Reset();
			PlayerPrefs.DeleteAll();
			Application.Reset();
		}

		/// <summary>
		/// Marks a host-built object as an asset (a prefab): it stays out of the scene and is only
		/// cloned by Instantiate.
		/// </summary>
		public static T Prefab<T>( T obj ) where T : Object
		{
			GameObject go = obj is GameObject ? obj as GameObject : ( (Component)(Object)obj ).gameObject;
			go.isAsset = true;
			return obj;
		}

		/// <summary>
		/// Steps one frame of dt seconds of real time (scaled by Time.timeScale).
		/// </summary>
		public static void Step( float dt = 0.02f )
		{
			started = true;
			Time.Advance( dt );
			foreach( MonoBehaviour b in Behaviours() )
				Refresh( b );
			foreach( MonoBehaviour b in Behaviours() )
				if( b.live && !b.started )
				{
					b.started = true;
					Guard( () => Call( b, "Start", null ) );
				}

			fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while( fixedAccumulator >= Time.fixedDeltaTime - 1e-6f )
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send( "FixedUpdate" );
				Physics.Simulate( Time.fixedDeltaTime );
				ResumeCoroutines( w => w is WaitForFixedUpdate );
			}
			Time.deltaTime = frameDelta;

			Send( "Update" );
			ResumeCoroutines( w => !( w is WaitForEndOfFrame ) && !( w is WaitForFixedUpdate ) );
			Send( "LateUpdate" );
			ResumeCoroutines( w => w is WaitForEndOfFrame );
			ApplyDestroys();
			Input.EndFrame();
		}

		/// <summary>
		/// Steps frames of dt until the given seconds of real time have passed.
		/// </summary>
		public static void Run( float seconds, float dt = 0.02f )
		{
			for( float t = 0; t < seconds - 1e-5f; t += dt )
				Step( dt );
		}

		internal static void Register( GameObject go ) { Scene.Add( go ); }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach( GameObject go in Scene.ToArray() )
				foreach( Component c in go.components )
					if( c is MonoBehaviour && !c.destroyed )
						all.Add( (MonoBehaviour)c );
			return all;
		}

		static void Send( string message )
		{
			foreach( MonoBehaviour b in Behaviours() )
				if( b.live && b.started && !b.destroyed )
					Guard( () => Call( b, message, null ) );
		}

		/// <summary>
		/// As in Unity, an exception in one script's message is logged and the frame goes on.
		/// </summary>
		internal static void Guard( Action action )
		{
			try
			{
				action();
			}
			catch( Exception e )
			{
				Debug.LogException( e );
			}
		}

		/// <summary>
		/// Brings every behaviour under this object up to date with its activation: Awake once it
		/// is first active, OnEnable/OnDisable as it turns on or off, and its coroutines stop when
		/// its object is deactivated.
		/// </summary>
		internal static void Activate( GameObject go )
		{
			foreach( MonoBehaviour b in go.GetComponents<MonoBehaviour>() )
				Refresh( b );
			foreach( Transform child in go.transform.children.ToArray() )
				Activate( child.gameObject );
		}

		internal static void Refresh( MonoBehaviour b )
		{
			bool active = !b.destroyed && b.gameObject.activeInHierarchy;
			if( active && !b.awoken )
			{
				b.awoken = true;
				Call( b, "Awake", null );
			}
			bool live = active && b.enabled && !b.destroyed;
			if( live && !b.live )
			{
				b.live = true;
				Call( b, "OnEnable", null );
			}
			else if( !live && b.live )
			{
				b.live = false;
				Call( b, "OnDisable", null );
			}
			if( !active )
				b.StopAllCoroutines();
		}

		static void ResumeCoroutines( Predicate<object> kind )
		{
			foreach( MonoBehaviour b in Behaviours() )
			{
				foreach( Coroutine c in b.coroutines.ToArray() )
				{
					if( c.done || b.destroyed || !kind( c.waitFor ) || !Due( c ) )
						continue;
					Guard( () => { try { c.Step(); } catch { c.done = true; throw; } } );
				}
				b.coroutines.RemoveAll( c => c.done );
			}
		}

		static bool Due( Coroutine c )
		{
			if( c.waitFor is WaitForSeconds )
				return Time.time >= ( (WaitForSeconds)c.waitFor ).until;
			if( c.waitFor is Coroutine )
				return ( (Coroutine)c.waitFor ).done;
			if( c.waitFor is WaitForEndOfFrame || c.waitFor is WaitForFixedUpdate )
				return true;
			return c.waitFrame < Time.frameCount;
		}

		internal static void ScheduleDestroy( Object obj, float delay )
		{
			pendingDestroys.Add( new KeyValuePair<Object, float>( obj, Time.time + delay ) );
		}

		static void ApplyDestroys()
		{
			foreach( KeyValuePair<Object, float> pair in pendingDestroys.ToArray() )
			{
				if( pair.Value <= Time.time + 1e-6f )
				{
					pendingDestroys.Remove( pair );
					DestroyNow( pair.Key );
				}
			}
		}

		internal static void DestroyNow( Object obj )
		{
			if( obj.destroyed )
				return;
			if( obj is GameObject )
			{
				GameObject go = (GameObject)obj;
				foreach( Transform child in go.transform.children.ToArray() )
					DestroyNow( child.gameObject );
				foreach( Component c in go.components.ToArray() )
					DestroyNow( c );
				if( go.transform.parent != null )
					go.transform.parent.children.Remove( go.transform );
				go.destroyed = true;
				Scene.Remove( go );
			}
			else if( obj is Component )
			{
				obj.destroyed = true;
				if( obj is MonoBehaviour )
				{
					MonoBehaviour b = (MonoBehaviour)obj;
					if( b.live )
						Call( b, "OnDisable", null );
					b.live = false;
					b.StopAllCoroutines();
					if( b.awoken )
						Call( b, "OnDestroy", null );
				}
				( (Component)obj ).gameObject.components.Remove( (Component)obj );
			}
			else
				obj.destroyed = true;
		}

		/// <summary>
		/// Calls a method by name, public or not, with no argument or with the one given; returns
		/// what it returned. A behaviour without that method is left alone.
		/// </summary>
		internal static object Call( object target, string name, object arg )
		{
			Type type = target.GetType();
			string key = type.FullName + "." + name + "/" + ( arg == null ? "" : arg.GetType().FullName );
			MethodInfo m;
			if( !methods.TryGetValue( key, out m ) )
			{
				for( Type t = type; t != null && m == null; t = t.BaseType )
					foreach( MethodInfo candidate in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
					{
						if( candidate.Name != name )
							continue;
						ParameterInfo[] ps = candidate.GetParameters();
						if( ps.Length == 0 && m == null
							|| ps.Length == 1 && ( arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType( arg ) ) )
							m = candidate;
					}
				methods[key] = m;
			}
			if( m == null )
				return null;
			try
			{
				return m.Invoke( target, m.GetParameters().Length == 0 ? null : new object[] { arg } );
			}
			catch( TargetInvocationException e )
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
				return null;
			}
		}
	}
}
