// Stand-in for Unity's GameObject: components, activation, tags, layers, SendMessage and the old
// shortcut properties.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfRaw = true;
		/// <summary>
		/// Marks an asset (a prefab or a Resources entry): it is never active in the scene, only
		/// cloned.
		/// </summary>
		internal bool isAsset;
		Transform _transform;

		/// <summary>
		/// Accepts any string, unlike Unity, where assigning a tag not defined in the project
		/// throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this( "New Game Object" ) { }

		public GameObject( string name )
		{
			this.name = name;
			_transform = new Transform();
			Attach( _transform );
			Player.Register( this );
		}

		public GameObject( string name, params Type[] components ) : this( name )
		{
			foreach( Type t in components )
				AddComponent( t );
		}

		internal void Attach( Component c )
		{
			c.owner = this;
			components.Add( c );
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }

		public bool activeSelf { get { return activeSelfRaw; } }

		public bool activeInHierarchy
		{
			get
			{
				if( destroyed || !activeSelfRaw )
					return false;
				Transform p = _transform.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive( value ); }
		}

		public void SetActive( bool value )
		{
			activeSelfRaw = value;
			Player.Activate( this );
		}

		public void SetActiveRecursively( bool state )
		{
			foreach( Transform t in _transform.children.ToArray() )
				t.gameObject.SetActiveRecursively( state );
			SetActive( state );
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}

		public Component AddComponent( Type type )
		{
			Component c = (Component)Activator.CreateInstance( type, true );
			Attach( c );
			if( Player.started )
				Player.Activate( this );
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent( typeof( T ) ) as T;
		}

		public Component GetComponent( Type type )
		{
			foreach( Component c in components )
				if( !c.destroyed && type.IsInstanceOfType( c ) )
					return c;
			return null;
		}

		/// <summary>
		/// Finds a component by the name of its type or of one of its base types.
		/// </summary>
		public Component GetComponent( string type )
		{
			foreach( Component c in components )
				for( Type t = c.GetType(); t != null && !c.destroyed; t = t.BaseType )
					if( t.Name == type )
						return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach( Component c in components )
				if( !c.destroyed && c is T )
					found.Add( c as T );
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive = false ) where T : class
		{
			List<T> found = new List<T>();
			if( includeInactive || activeInHierarchy || isAsset )
			{
				found.AddRange( GetComponents<T>() );
				foreach( Transform child in _transform.children )
					found.AddRange( child.gameObject.GetComponentsInChildren<T>( includeInactive ) );
			}
			return found.ToArray();
		}

		public void SendMessage( string methodName ) { SendMessage( methodName, null ); }

		/// <summary>
		/// Calls the method of that name, public or not, on every behaviour of this object.
		/// </summary>
		public void SendMessage( string methodName, object value )
		{
			foreach( Component c in components.ToArray() )
				if( c is MonoBehaviour && !c.destroyed )
					Player.Call( c, methodName, value );
		}

		/// <summary>
		/// A tag that matches no object gives null even when it was never defined, unlike Unity,
		/// which throws a UnityException for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag( string tag )
		{
			foreach( GameObject go in Player.Scene )
				if( go.tag == tag && go.activeInHierarchy )
					return go;
			return null;
		}

		public static GameObject FindWithTag( string tag ) { return FindGameObjectWithTag( tag ); }

		/// <summary>
		/// Names are compared whole, so a path with '/' separators, which Unity's Find follows down
		/// the hierarchy, matches nothing here.
		/// </summary>
		public static GameObject Find( string name )
		{
			foreach( GameObject go in Player.Scene )
				if( go.name == name && go.activeInHierarchy )
					return go;
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}
}
