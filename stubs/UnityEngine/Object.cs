// Stand-in for Unity's Object: names, instance ids, Instantiate (clones a hierarchy and points its
// inner references into the clone), Destroy at the end of the frame, and destroyed objects that
// compare equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string _name = "";
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName( value ); }
		}

		internal virtual string GetName() { return _name; }
		internal virtual void SetName( string value ) { _name = value; }

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull( Object o ) { return (object)o == null || o.destroyed; }

		public static bool operator ==( Object a, Object b )
		{
			if( IsNull( a ) || IsNull( b ) )
				return IsNull( a ) && IsNull( b );
			return ReferenceEquals( a, b );
		}

		public static bool operator !=( Object a, Object b ) { return !( a == b ); }

		public static implicit operator bool( Object o ) { return !IsNull( o ); }

		public override bool Equals( object o ) { return o is Object ? this == (Object)o : o == null && IsNull( this ); }

		public override int GetHashCode() { return id; }

		public static Object Instantiate( Object original )
		{
			return Cloner.Clone( original, null );
		}

		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			Object clone = Cloner.Clone( original, null );
			Transform t = Cloner.TransformOf( clone );
			if( t != null )
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static T Instantiate<T>( T original ) where T : Object
		{
			return (T)Instantiate( (Object)original );
		}

		/// <summary>
		/// Destroys a GameObject (with its children) or a component at the end of the frame, or
		/// after t seconds of game time.
		/// </summary>
		public static void Destroy( Object obj, float t = 0.0f )
		{
			if( obj != null )
				Player.ScheduleDestroy( obj, t );
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the object alive across scene loads
		/// instead of destroying it with the old scene.
		/// </summary>
		public static void DontDestroyOnLoad( Object obj ) { }

		public static Object FindObjectOfType( Type type )
		{
			Object[] all = FindObjectsOfType( type );
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType( typeof( T ) );
		}

		public static Object[] FindObjectsOfType( Type type )
		{
			List<Object> found = new List<Object>();
			foreach( GameObject go in Player.Scene )
			{
				if( !go.activeInHierarchy )
					continue;
				if( type.IsAssignableFrom( typeof( GameObject ) ) )
					found.Add( go );
				foreach( Component c in go.components )
					if( type.IsInstanceOfType( c ) )
						found.Add( c );
			}
			return found.ToArray();
		}
	}

	/// <summary>
	/// Copies a GameObject hierarchy as Instantiate does: serialized fields (public or
	/// SerializeField, not NonSerialized) are copied, references into the original hierarchy are
	/// pointed at the matching clone, lists, arrays and Serializable classes are copied deeply.
	/// </summary>
	static class Cloner
	{
		internal static Transform TransformOf( Object o )
		{
			if( o is GameObject )
				return ( (GameObject)o ).transform;
			if( o is Component )
				return ( (Component)o ).transform;
			return null;
		}

		internal static Object Clone( Object original, Transform parent )
		{
			GameObject root = original is GameObject ? (GameObject)original : original is Component ? ( (Component)original ).gameObject : null;
			if( root == null )
				return (Object)CopyValue( original, new Dictionary<Object, Object>() );

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject cloneRoot = CopyTree( root, map );
			cloneRoot.transform.localPosition = root.transform.position;
			cloneRoot.transform.localRotation = root.transform.rotation;
			cloneRoot.transform.localScale = root.transform.lossyScale;
			foreach( KeyValuePair<Object, Object> pair in map )
				if( pair.Key is Component && !( pair.Key is Transform ) )
					CopyFields( pair.Key, pair.Value, map );
			cloneRoot.name = root.name + "(Clone)";
			if( parent != null )
				cloneRoot.transform.SetParent( parent, false );
			Player.Activate( cloneRoot );
			return map[original];
		}

		static GameObject CopyTree( GameObject src, Dictionary<Object, Object> map )
		{
			GameObject go = new GameObject( src.name );
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfRaw = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach( Component c in src.components )
			{
				if( c is Transform || c.destroyed )
					continue;
				Component copy = (Component)Activator.CreateInstance( c.GetType(), true );
				go.Attach( copy );
				map[c] = copy;
			}
			foreach( Transform child in src.transform.children )
			{
				GameObject childCopy = CopyTree( child.gameObject, map );
				childCopy.transform.SetParent( go.transform, false );
			}
			return go;
		}

		static bool IsEngine( Type t ) { return t.Assembly == typeof( Object ).Assembly; }

		static void CopyFields( object src, object dst, Dictionary<Object, Object> map )
		{
			for( Type t = src.GetType(); t != null && t != typeof( Component ) && t != typeof( Object ) && t != typeof( object ); t = t.BaseType )
			{
				bool engine = IsEngine( t );
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( f.IsNotSerialized || f.IsInitOnly )
						continue;
					if( !engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null )
						continue;
					if( !engine && !Serializable( f.FieldType ) )
						continue;
					f.SetValue( dst, CopyValue( f.GetValue( src ), map ) );
				}
			}
			if( dst is Component )
				( (Component)dst ).OnCloned( (Component)src );
		}

		static bool Serializable( Type t )
		{
			if( t.IsPrimitive || t.IsEnum || t == typeof( string ) || typeof( Object ).IsAssignableFrom( t ) )
				return true;
			if( t.IsArray )
				return Serializable( t.GetElementType() );
			if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof( List<> ) )
				return Serializable( t.GetGenericArguments()[0] );
			return t.IsValueType || t.IsSerializable && !typeof( Delegate ).IsAssignableFrom( t ) && !typeof( IDictionary ).IsAssignableFrom( t );
		}

		static object CopyValue( object value, Dictionary<Object, Object> map )
		{
			if( value == null || value is string || value.GetType().IsValueType )
				return value;
			if( value is Object )
			{
				Object mapped;
				return map.TryGetValue( (Object)value, out mapped ) ? mapped : value;
			}
			if( value is Array )
			{
				Array src = (Array)value;
				Array copy = Array.CreateInstance( src.GetType().GetElementType(), src.Length );
				for( int i = 0; i < src.Length; i++ )
					copy.SetValue( CopyValue( src.GetValue( i ), map ), i );
				return copy;
			}
			if( value is IList && value.GetType().IsGenericType )
			{
				IList copy = (IList)Activator.CreateInstance( value.GetType() );
				foreach( object item in (IList)value )
					copy.Add( CopyValue( item, map ) );
				return copy;
			}
			if( value.GetType().IsSerializable && !( value is Delegate ) && !( value is IDictionary ) )
			{
				object copy = value.GetType().GetConstructor( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null ) != null
					? Activator.CreateInstance( value.GetType(), true ) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject( value.GetType() );
				foreach( FieldInfo f in value.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
					if( !f.IsNotSerialized )
						f.SetValue( copy, CopyValue( f.GetValue( value ), map ) );
				return copy;
			}
			return value;
		}
	}
}
