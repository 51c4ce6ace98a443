using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stack of GUIs the back button goes to: a popup that opens adds the GUI that handles it,
/// and takes that entry off again when it closes.
/// </summary>
public class BackButtonManager
{
	public static BackButtonManager Instance = new BackButtonManager();

	public List<MonoBehaviour> guis = new List<MonoBehaviour>();

	public void AddGUI( MonoBehaviour gui )
	{
		guis.Add( gui );
	} // end AddGUI()

	/// <summary>
	/// Takes the top entry off, the one added when the popup of class T opened.
	/// </summary>
	public void RemoveTopGUIByClass<T>()
	{
		if( guis.Count > 0 )
			guis.RemoveAt( guis.Count - 1 );
	} // end RemoveTopGUIByClass()
}
