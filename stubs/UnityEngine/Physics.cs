// Stand-in for Unity's physics: rigidbodies integrate velocity, forces, gravity and drag; colliders
// are plain spheres and axis-aligned boxes; trigger contacts send OnTriggerEnter/OnTriggerExit when
// bounds start or stop overlapping, and OnTriggerStay on each later step while they overlap;
// OverlapSphere and Raycast test the live colliders. No solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1.0f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public bool useGravity = true;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		[NonSerialized] Vector3 force, acceleration;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void AddForce( Vector3 f, ForceMode mode = ForceMode.Force )
		{
			switch( mode )
			{
				case ForceMode.Force: force += f; break;
				case ForceMode.Acceleration: acceleration += f; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				case ForceMode.VelocityChange: velocity += f; break;
			}
		}

		internal void Integrate( float dt )
		{
			if( !isKinematic )
			{
				Vector3 a = force / mass + acceleration + ( useGravity ? Physics.gravity : Vector3.zero );
				velocity += a * dt;
				velocity *= Mathf.Clamp01( 1.0f - drag * dt );
				if( ( constraints & RigidbodyConstraints.FreezePositionX ) != 0 ) velocity.x = 0;
				if( ( constraints & RigidbodyConstraints.FreezePositionY ) != 0 ) velocity.y = 0;
				if( ( constraints & RigidbodyConstraints.FreezePositionZ ) != 0 ) velocity.z = 0;
				transform.position += velocity * dt;
				// Any one rotation freeze flag stops all turning in this stub, unlike Unity, which
				// freezes only the axes that are named.
				if( !freezeRotation && ( constraints & RigidbodyConstraints.FreezeRotation ) == 0 && angularVelocity.sqrMagnitude > 0 )
				{
					angularVelocity *= Mathf.Clamp01( 1.0f - angularDrag * dt );
					transform.rotation = Quaternion.Euler( angularVelocity * dt * Mathf.Rad2Deg ) * transform.rotation;
				}
			}
			force = acceleration = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for( Transform t = transform; t != null; t = t.parent )
					if( t.GetComponent<Rigidbody>() != null )
						return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal virtual Vector3 Center { get { return transform.position; } }
		/// <summary>Half extents of the box, or the radius of the sphere in every axis.</summary>
		internal virtual Vector3 Extents { get { return Vector3.one * 0.5f; } }
		internal virtual bool IsSphere { get { return false; } }

		internal static Vector3 Abs( Vector3 v ) { return new Vector3( Mathf.Abs( v.x ), Mathf.Abs( v.y ), Mathf.Abs( v.z ) ); }

		/// <summary>The point of this collider's bounds nearest to p.</summary>
		internal Vector3 Closest( Vector3 p )
		{
			Vector3 c = Center, e = Extents;
			if( IsSphere )
			{
				Vector3 d = p - c;
				return d.magnitude <= e.x ? p : c + d.normalized * e.x;
			}
			return new Vector3( Mathf.Clamp( p.x, c.x - e.x, c.x + e.x ), Mathf.Clamp( p.y, c.y - e.y, c.y + e.y ), Mathf.Clamp( p.z, c.z - e.z, c.z + e.z ) );
		}

		internal bool Overlaps( Collider other )
		{
			if( IsSphere )
				return ( other.Closest( Center ) - Center ).magnitude <= Extents.x;
			if( other.IsSphere )
				return other.Overlaps( this );
			Vector3 d = Abs( Center - other.Center ), e = Extents + other.Extents;
			return d.x <= e.x && d.y <= e.y && d.z <= e.z;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 Center { get { return transform.TransformPoint( center ); } }
		internal override bool IsSphere { get { return true; } }

		internal override Vector3 Extents
		{
			get
			{
				Vector3 s = Abs( transform.lossyScale );
				return Vector3.one * radius * Mathf.Max( s.x, s.y, s.z );
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 Center { get { return transform.TransformPoint( center ); } }
		/// <summary>
		/// The box ignores the transform's rotation and stays axis-aligned in world space, unlike
		/// Unity's BoxCollider, which turns with its object.
		/// </summary>
		internal override Vector3 Extents { get { return Abs( Vector3.Scale( size, transform.lossyScale ) ) * 0.5f; } }
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		public int value;

		/// <summary>host: the project's named layers beyond Unity's built-in ones.</summary>
		public static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};

		public static implicit operator int( LayerMask mask ) { return mask.value; }
		public static implicit operator LayerMask( int value ) { return new LayerMask { value = value }; }

		public static int NameToLayer( string layerName )
		{
			int layer;
			return layerName != null && layers.TryGetValue( layerName, out layer ) ? layer : -1;
		}

	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3( 0, -9.81f, 0 );
		public const int DefaultRaycastLayers = ~4;
		public const int AllLayers = ~0;
		static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset()
		{
			gravity = new Vector3( 0, -9.81f, 0 );
			contacts.Clear();
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> all = new List<Collider>();
			foreach( GameObject go in Player.Scene.ToArray() )
				foreach( Component c in go.components )
					if( c is Collider && ( (Collider)c ).Live )
						all.Add( (Collider)c );
			return all;
		}

		static bool InMask( Collider c, int mask ) { return ( ( 1 << c.gameObject.layer ) & mask ) != 0; }

		/// <summary>
		/// One physics step: moves the rigidbodies, then sends trigger messages for contacts
		/// that began, lasted or ended. A contact needs a trigger and a rigidbody on either side.
		/// </summary>
		internal static void Simulate( float dt )
		{
			foreach( GameObject go in Player.Scene.ToArray() )
				if( go.activeInHierarchy )
					foreach( Rigidbody body in go.GetComponents<Rigidbody>() )
						body.Integrate( dt );

			List<Collider> all = LiveColliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for( int i = 0; i < all.Count; i++ )
				for( int j = i + 1; j < all.Count; j++ )
				{
					Collider a = all[i], b = all[j];
					// Only pairs with a trigger are tracked, so solid colliders pass through each
					// other and never get OnCollisionEnter, OnCollisionStay or OnCollisionExit,
					// unlike Unity, which sends those messages.
					if( ( a.isTrigger || b.isTrigger ) && ( a.attachedRigidbody != null || b.attachedRigidbody != null )
						&& a.attachedRigidbody != b.attachedRigidbody && a.Overlaps( b ) )
						now.Add( new KeyValuePair<Collider, Collider>( a, b ) );
				}
			foreach( KeyValuePair<Collider, Collider> pair in now )
				if( !contacts.Contains( pair ) )
				{
					contacts.Add( pair );
					Notify( pair.Key, pair.Value, "OnTriggerEnter" );
					Notify( pair.Value, pair.Key, "OnTriggerEnter" );
				}
				else
				{
					Notify( pair.Key, pair.Value, "OnTriggerStay" );
					Notify( pair.Value, pair.Key, "OnTriggerStay" );
				}
			foreach( KeyValuePair<Collider, Collider> pair in new List<KeyValuePair<Collider, Collider>>( contacts ) )
				if( !now.Contains( pair ) )
				{
					contacts.Remove( pair );
					if( pair.Key.Live && pair.Value.Live )
					{
						Notify( pair.Key, pair.Value, "OnTriggerExit" );
						Notify( pair.Value, pair.Key, "OnTriggerExit" );
					}
				}
		}

		static void Notify( Collider self, Collider other, string message )
		{
			if( !self.Live || !other.Live )
				return;
			try
			{
				self.gameObject.SendMessage( message, other );
				Rigidbody body = self.attachedRigidbody;
				if( body != null && body.gameObject != self.gameObject )
					body.gameObject.SendMessage( message, other );
			}
			catch( Exception e )
			{
				Debug.LogException( e );
			}
		}

		public static Collider[] OverlapSphere( Vector3 position, float radius, int layerMask = AllLayers )
		{
			return LiveColliders().FindAll( c => InMask( c, layerMask ) && ( c.Closest( position ) - position ).magnitude <= radius ).ToArray();
		}

		public static bool Raycast( Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers )
		{
			RaycastHit hit;
			return Raycast( origin, direction, out hit, maxDistance, layerMask );
		}

		/// <summary>
		/// Marches along the ray in small steps and reports the nearest collider it enters.
		/// </summary>
		public static bool Raycast( Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers )
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			List<Collider> candidates = LiveColliders().FindAll( c => InMask( c, layerMask ) );
			// Rays stop at 10000 units even when maxDistance is larger, unlike Unity, which
			// honours Infinity.
			float limit = Mathf.Min( maxDistance, 10000.0f );
			// Stepping by 0.05 can miss colliders thinner than a step or clip their corners. A ray
			// that starts inside a collider hits it at distance 0. Unity instead computes exact
			// hits and ignores colliders that contain the origin.
			for( float d = 0; d <= limit && candidates.Count > 0; d += 0.05f )
			{
				Vector3 p = origin + dir * d;
				foreach( Collider c in candidates )
					if( ( c.Closest( p ) - p ).sqrMagnitude < 1e-6f )
					{
						hitInfo = new RaycastHit { collider = c, point = p, distance = d };
						return true;
					}
			}
			return false;
		}
	}
}
