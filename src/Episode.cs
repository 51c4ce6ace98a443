using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Episode.
/// </summary>
public class Episode
{
	/// <summary>
	/// Eposode tag.
	/// </summary>
	public enum eID
	{
		/// <summary>
		/// Numbering starts at 1, so the zero value names no episode.
		/// </summary>
		episode_1	= 1,
		episode_2	= 2,
		episode_3	= 3,
		episode_4	= 4,
		episode_5	= 5,
		episode_6	= 6,
		episode_7	= 7,
		episode_8	= 8,
		/// <summary>
		/// max is one past episode_8. A loop from episode_1 while below max covers 8 episodes.
		/// </summary>
		max = 9,
		/// <summary>
		/// The mission episode, outside the numbered run.
		/// </summary>
		Mission = 10
	};
	
	private eID _id;
	private string _name;
	private string _description;
	private string _hint;
	private int _param;
    private int _param2;
	/// <summary>
	/// The episodes.
	/// </summary>
	private static List<Episode> _episodes;
	
		
	/// <summary>
	/// The episode's number; the first episode is 1.
	/// </summary>
	public int id
	{
		get { return (int)_id; }
	}

	public bool unlocked;

	/// <summary>
	/// Coins it takes to unlock the episode.
	/// </summary>
	public int cost;

	public Episode (eID id, string name, string description, string hint, int param, int param2)
    {
		_id = id;
    }
	
	/// <summary>
	/// Forces the completed.
	/// </summary>
	/// <value>
	/// The force completed.
	/// </value>
	public bool ForceCompleted
    {
		// This property is set-only, so ForceCompleted cannot be read back through it.
		set
        {
		}
	}
}
