/// <summary>
/// The in-app purchases of the store.
/// </summary>
public enum eIAP
{
}
