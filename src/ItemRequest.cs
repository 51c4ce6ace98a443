/// <summary>
/// A request for an item sent by a friend.
/// </summary>
public class ItemRequest
{
}
