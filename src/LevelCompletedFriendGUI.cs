using UnityEngine;

/// <summary>
/// A friend's row in the best times list: the friend, their time and their stars.
/// </summary>
public class LevelCompletedFriendGUI : MonoBehaviour
{
	public TextMesh score_lbl;
	public TextMesh name_lbl;
	public Color highlightColor = Color.yellow;

	public SocialPlayer friend;
	public int stars;
	public bool isHighlighted;

	public void Init( SocialPlayer player )
	{
		friend = player;
		if( name_lbl != null )
			name_lbl.text = player.name;
	}

	public void showStarsScore( SocialLevelScore score, bool highlight )
	{
		stars = score.Stars;
		isHighlighted = highlight;
	}

	/// <summary>
	/// Tints the row's labels, the highlighted row in its own colour.
	/// </summary>
	public void SetMatsColor()
	{
		Color color = isHighlighted ? highlightColor : Color.white;
		foreach( TextMesh label in GetComponentsInChildren<TextMesh>( true ) )
			label.color = color;
	}
}
