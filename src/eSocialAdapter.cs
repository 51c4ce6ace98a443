/// <summary>
/// The social networks the game signs in to.
/// </summary>
public enum eSocialAdapter
{
}
