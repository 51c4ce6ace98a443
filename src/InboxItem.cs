using System.Collections;
using ServerCommunication;

/// <summary>
/// Inbox item.
/// </summary>
public class InboxItem
{ 
     
	/// <summary>
	/// Inbox type.
	/// </summary>
	public enum eInboxType
	{
		/// <summary>
		/// none is the first member, so an InboxItem is neither gift nor request until the type is
		/// set.
		/// </summary>
		none,
		gift,
		request
	};
	
	
	/// <summary>
	/// Item identifier.
	/// </summary>
	public enum eItemId
	{
		/// <summary>
		/// none is the zero value. The item ids after it are positional, so inserting a member
		/// shifts every later value.
		/// </summary>
		none,
		life,
		key,
		apple,
		strawberry,
		kiwi,
		cobra_crown,
		scepter,
		sarcophagus,
		jewelry,
		torch,
		hammer
	}
	
	/// <summary>
	/// The type of this inbox item
	/// </summary>
	public eInboxType InboxType = eInboxType.none;
	
	/// <summary>
	/// The identifier of the item
	/// </summary>
	public eItemId ItemID = eItemId.none;

    /// <summary>
    /// Friend Id
    /// </summary>
    public string FriendId;
	
	/// <summary>
	/// The name of sender
	/// </summary>
	public string FriendName;

    public SocialPlayer Friend;	

	/// <summary>
	/// Field initializers still apply here, so the inbox type and item stay none and the friend
	/// fields stay null.
	/// </summary>
	public InboxItem ()
    {
    }

	/// <summary>
	/// Initializes a new instance of the <see cref="InboxItem"/> class.
	/// </summary>
	/// <param name='inboxType'>
	/// Inbox type.
	/// </param>
	/// <param name='itemId'>
	/// Item identifier.
	/// </param>
	/// <param name='friendId'>
	/// Friend identifier.
	/// </param>
	/// <param name='friendName'>
	/// Name of sender.
	/// </param>
	public InboxItem (eInboxType inboxType, eItemId itemId, string friendId, string friendName)
    {
    }
	
	/// <summary>
	/// Loads from hash table.
	/// </summary>
	/// <param name='ht'>
	/// Ht.
	/// </param>
	public void LoadFromHashTable (Hashtable ht)
    {

    }

    public void AcceptInboxItem (bool needRefresh)
    {
    }
}
