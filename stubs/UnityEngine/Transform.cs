// Stand-in for Unity's Transform: a hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		/// <summary>
		/// These are public fields, unlike Unity's properties, so an assignment such as
		/// localPosition.x = 1 compiles and moves the transform here, while Unity rejects it.
		/// </summary>
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent( value, true ); }
		}

		public void SetParent( Transform p, bool worldPositionStays = true )
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if( _parent != null )
				_parent.children.Remove( this );
			_parent = p;
			if( p != null )
				p.children.Add( this );
			if( worldPositionStays )
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3( Div( scale.x, ps.x ), Div( scale.y, ps.y ), Div( scale.z, ps.z ) );
			}
			if( Player.started )
				Player.Activate( gameObject );
		}

		static float Div( float a, float b ) { return b == 0 ? a : a / b; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint( localPosition ); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint( value ); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse( _parent.rotation ) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler( value ); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler( value ); }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale( _parent.lossyScale, localScale ); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint( Vector3 p )
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale( localScale, p );
			return _parent == null ? local : _parent.TransformPoint( local );
		}

		public Vector3 InverseTransformPoint( Vector3 p )
		{
			Vector3 local = _parent == null ? p : _parent.InverseTransformPoint( p );
			Vector3 v = Quaternion.Inverse( localRotation ) * ( local - localPosition );
			return new Vector3( Div( v.x, localScale.x ), Div( v.y, localScale.y ), Div( v.z, localScale.z ) );
		}

		public Vector3 InverseTransformDirection( Vector3 d ) { return Quaternion.Inverse( rotation ) * d; }

		public void Rotate( float x, float y, float z ) { Rotate( new Vector3( x, y, z ) ); }
		public void Rotate( Vector3 eulers ) { localRotation = localRotation * Quaternion.Euler( eulers ); }

		public int childCount { get { return children.Count; } }
		public Transform GetChild( int index ) { return children[index]; }

		public Transform Find( string name )
		{
			Transform t = this;
			foreach( string part in name.Split( '/' ) )
			{
				t = t.children.Find( c => c.name == part );
				if( t == null )
					return null;
			}
			return t;
		}

		public Transform FindChild( string name ) { return Find( name ); }

		/// <summary>
		/// This walks a copy of the children taken when the loop starts, so reparenting a child
		/// inside a foreach still visits every one. Unity's enumerator reads the live children by
		/// index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
