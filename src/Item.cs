using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item.
/// </summary>
public class Item
{
	/// <summary>
	/// Item tags.
	/// </summary>
	public enum eID
	{
		/// <summary>
		/// Numbering starts at 1, so slowtime is 2 and the zero value names no item.
		/// </summary>
		revive = 1,	
		slowtime,
	};
		
	private eID _id;
	private string _name;
	private int _count;
	
	/// <summary>
	/// The items.
	/// </summary>
	private static List<Item> _items;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Item"/> class.
	/// </summary>
	/// <param name='itemId'>
	/// Identifier.
	/// </param>
	/// <param name='name'>
	/// Name.
	/// </param>
	public Item (eID itemId, string name)
    {
	}

	
	/// <summary>
	/// Sets the count.
	/// </summary>
	/// <value>
	/// The count.
	/// </value>
	public int Count
    {
		// This property is set-only, so the count cannot be read back through it.
		set
        {
		}
	}
	
	/// <summary>
	/// Add the specified count.
	/// </summary>
	/// <param name='count'>
	/// Count.
	/// </param>
	public void Add (int count)
    {
    }
	
	/// <summary>
	/// Use this instance.
	/// </summary>
	public void Use ()
    {
    }
}
