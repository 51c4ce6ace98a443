using UnityEngine;

/// <summary>
/// A text label of a GUI. A label with a text id takes its text from the text table when the GUI
/// is localized.
/// </summary>
public class UILabel : MonoBehaviour
{
	public string Text = "";
	public string textId;
}
