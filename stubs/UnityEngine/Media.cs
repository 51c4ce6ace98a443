// Stand-in for Unity's renderers, materials, textures, cameras, audio, animation and particles:
// state only (what plays, volume, pitch, colour, texture, offsets), no output.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D( int width, int height ) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture { }

	public class Shader : Object
	{
		/// <summary>Shaders are not part of the stand-in: none is ever found.</summary>
		public static Shader Find( string name ) { return null; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Shader shader;
		[NonSerialized] readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { }
		/// <summary>
		/// Copies only these four fields and none of the values set through SetFloat, SetColor or
		/// SetTextureOffset, unlike Unity's copy constructor, which copies every property.
		/// </summary>
		public Material( Material source ) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; shader = source.shader; }

		public void SetTextureOffset( string name, Vector2 offset )
		{
			if( name == "_MainTex" )
				mainTextureOffset = offset;
			properties[name + "_offset"] = offset;
		}

		public void SetFloat( string name, float value ) { properties[name] = value; }
		public float GetFloat( string name ) { return (float)Get( name, 0.0f ); }
		public void SetColor( string name, Color value ) { if( name == "_Color" ) color = value; properties[name] = value; }

		object Get( string name, object fallback ) { object v; return properties.TryGetValue( name, out v ) ? v : fallback; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material sharedMaterial;

		/// <summary>As in Unity, reading material gives this renderer its own copy of the shared one.</summary>
		public Material material
		{
			get
			{
				if( _material == null )
					_material = sharedMaterial == null ? new Material() : new Material( sharedMaterial );
				return _material;
			}
			set { _material = value; }
		}

		internal override void OnCloned( Component source ) { _material = null; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public float startWidth, endWidth;
		public List<Vector3> positions = new List<Vector3>();

		public void SetWidth( float start, float end ) { startWidth = start; endWidth = end; }
		public void SetVertexCount( int count ) { while( positions.Count < count ) positions.Add( Vector3.zero ); positions.RemoveRange( count, positions.Count - count ); }
		public void SetPosition( int index, Vector3 position ) { if( index >= positions.Count ) SetVertexCount( index + 1 ); positions[index] = position; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// A plain field, null until code assigns it; Unity's Camera.main instead finds the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main;
	}

	public class AudioClip : Object
	{
		public float length = 1.0f;

	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public float pitch = 1.0f;
		public bool loop;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		/// <summary>How many times Play was called.</summary>
		public int playCount;
		bool playing, paused;
		float startedAt;

		public bool isPlaying
		{
			get
			{
				if( playing && !paused && !loop && clip != null && Time.time - startedAt >= clip.length / Mathf.Max( Mathf.Abs( pitch ), 0.01f ) )
					playing = false;
				return playing && !paused;
			}
		}

		/// <summary>
		/// Keeps growing with Time.time while paused and is neither scaled by pitch nor wrapped on
		/// loop, unlike Unity's playback position.
		/// </summary>
		public float time { get { return playing ? Time.time - startedAt : 0; } }

		public void Play()
		{
			playing = true;
			paused = false;
			startedAt = Time.time;
			playCount++;
		}

		public void Stop() { playing = paused = false; }
		public void Pause() { paused = true; }
	}

	public class AnimationClip : Object
	{
		public float length = 1.0f;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1.0f;
		public float time;
		public float length = 1.0f;
		public bool enabled;
		public AnimationClip clip;
		internal float startedAt;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public AnimationClip clip;
		[NonSerialized] Dictionary<string, AnimationState> states;
		/// <summary>The clip last started by Play or CrossFade.</summary>
		[NonSerialized] public string lastPlayed;
		[NonSerialized] bool playing;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if( states == null )
				{
					states = new Dictionary<string, AnimationState>();
					foreach( AnimationClip c in clips )
						states[c.name] = new AnimationState { name = c.name, clip = c, length = c.length };
				}
				return states;
			}
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return States.TryGetValue( name, out s ) ? s : null; }
		}

		public void AddClip( AnimationClip c, string newName )
		{
			AnimationClip named = new AnimationClip { name = newName, length = c.length };
			clips.Add( named );
			States[newName] = new AnimationState { name = newName, clip = named, length = c.length };
			if( clip == null )
				clip = named;
		}

		public bool isPlaying
		{
			get
			{
				if( playing && lastPlayed != null && this[lastPlayed] != null )
				{
					AnimationState s = this[lastPlayed];
					// Nothing loops: a clip ends length / |speed| seconds after Play, for example
					// 2 s for length 1 at speed 0.5, whereas Unity keeps looping clips playing.
					if( Time.time - s.startedAt >= s.length / Mathf.Max( Mathf.Abs( s.speed ), 0.01f ) )
						playing = false;
				}
				return playing;
			}
		}

		public bool IsPlaying( string name ) { return isPlaying && lastPlayed == name; }

		public bool Play() { return Play( clip != null ? clip.name : null ); }

		public bool Play( string name )
		{
			AnimationState s = name == null ? null : this[name];
			if( s != null )
			{
				s.startedAt = Time.time;
				s.enabled = true;
			}
			lastPlayed = name;
			playing = s != null;
			return playing;
		}

		public void CrossFade( string name ) { Play( name ); }
		/// <summary>
		/// fadeLength is ignored and no blend happens, whereas Unity fades over that time.
		/// </summary>
		public void CrossFade( string name, float fadeLength ) { Play( name ); }
		/// <summary>
		/// Does not rewind, unlike Unity's Stop.
		/// </summary>
		public void Stop() { playing = false; }
		public void Stop( string name ) { if( lastPlayed == name ) playing = false; }
		public void Rewind() { foreach( AnimationState s in States.Values ) Rewind( s.name ); }

		public void Rewind( string name )
		{
			AnimationState s = this[name];
			if( s != null )
			{
				s.time = 0;
				s.startedAt = Time.time;
			}
		}
		public void Sample() { }

		public IEnumerator GetEnumerator() { return States.Values.GetEnumerator(); }

		internal override void OnCloned( Component source ) { states = null; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startSize = 1.0f;
		public Color startColor = Color.white;
		public float startLifetime = 5.0f;
		public bool loop = true;
		public bool playOnAwake = true;
		/// <summary>How many times Play was called.</summary>
		public int playCount;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; playCount++; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void Clear() { }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10.0f;
	}
}
