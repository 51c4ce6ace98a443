// Stand-in for Unity's TextMesh and TextAsset (text state only) and UnityEngine.Events'
// UnityEvent (a list of listeners).
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public TextAnchor anchor;
	}

	public class TextAsset : Object
	{
		/// <summary>
		/// The text is a writable field in this stub, unlike Unity, where TextAsset.text is
		/// read-only.
		/// </summary>
		public string text = "";
		public TextAsset() { }
		public TextAsset( string text ) { this.text = text; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener( UnityAction call ) { listeners.Add( call ); }
		public void RemoveListener( UnityAction call ) { listeners.Remove( call ); }

		public void Invoke()
		{
			foreach( UnityAction call in listeners.ToArray() )
				call();
		}
	}
}
