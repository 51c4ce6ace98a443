using UnityEngine;

/// <summary>
/// A button that costs cherries; its label shows the cost.
/// </summary>
public class IAP_CherryButton : Button
{
	public int cherryCount;
	public TextMesh costLabel;

	public void Refresh()
	{
		if( costLabel != null )
			costLabel.text = cherryCount.ToString();
	} // end Refresh()
}
