// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the shortcut properties, enabled,
// coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }

		internal override string GetName() { return owner == null ? "" : owner.name; }
		internal override void SetName( string value ) { if( owner != null ) owner.name = value; }

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		/// <summary>
		/// Lets an engine component fix its own state after Instantiate copied its fields.
		/// </summary>
		internal virtual void OnCloned( Component source ) { }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent( Type type ) { return owner.GetComponent( type ); }
		public Component GetComponent( string type ) { return owner.GetComponent( type ); }
		public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive = false ) where T : class { return owner.GetComponentsInChildren<T>( includeInactive ); }
		public void SendMessage( string methodName ) { owner.SendMessage( methodName ); }
		public void SendMessage( string methodName, object value ) { owner.SendMessage( methodName, value ); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Animation animation { get { return owner.animation; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public Camera camera { get { return owner.camera; } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				// Before the first Player.Step, OnEnable and OnDisable wait for that step's
				// refresh. In Unity they run as soon as enabled changes on an active object.
				if( this is MonoBehaviour && owner != null && Player.started )
					Player.Refresh( (MonoBehaviour)this );
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal object waitFor;
		internal int waitFrame;
		internal bool done;

		internal Coroutine( MonoBehaviour owner, IEnumerator routine, string methodName )
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push( routine );
		}

		/// <summary>
		/// Runs the routine to its next yield; nested enumerators run inside it.
		/// </summary>
		internal void Step()
		{
			waitFor = null;
			while( !done && !owner.destroyed )
			{
				IEnumerator top = stack.Peek();
				if( !top.MoveNext() )
				{
					stack.Pop();
					if( stack.Count == 0 )
						done = true;
					continue;
				}
				if( top.Current is IEnumerator )
				{
					stack.Push( (IEnumerator)top.Current );
					continue;
				}
				waitFor = top.Current;
				if( waitFor is WaitForSeconds )
					( (WaitForSeconds)waitFor ).until = Time.time + ( (WaitForSeconds)waitFor ).seconds;
				waitFrame = Time.frameCount;
				return;
			}
			done = true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, live;
		[NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine( IEnumerator routine )
		{
			return Begin( routine, null );
		}

		public Coroutine StartCoroutine( string methodName, object value = null )
		{
			// A name with no matching method, or one whose method returns no enumerator, gives
			// null silently here. Unity logs an error for a missing method.
			object routine = Player.Call( this, methodName, value );
			return routine is IEnumerator ? Begin( (IEnumerator)routine, methodName ) : null;
		}

		Coroutine Begin( IEnumerator routine, string methodName )
		{
			// On an inactive object this returns null with no message, where Unity also logs an
			// error that the coroutine couldn't be started.
			if( routine == null || !gameObject.activeInHierarchy )
				return null;
			Coroutine c = new Coroutine( this, routine, methodName );
			coroutines.Add( c );
			// As in Unity, an exception in the first run is logged, not thrown at the caller.
			Player.Guard( () => { try { c.Step(); } catch { c.done = true; throw; } } );
			return c;
		}

		public void StopCoroutine( string methodName )
		{
			foreach( Coroutine c in coroutines )
				if( c.methodName == methodName )
					c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach( Coroutine c in coroutines )
				c.done = true;
		}

		/// <summary>
		/// Cancels the pending Invoke calls; the stand-in has no Invoke, so none is ever pending.
		/// </summary>
		public void CancelInvoke()
		{
		}

	}
}
