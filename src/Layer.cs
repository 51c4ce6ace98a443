/// <summary>
/// Names of the project's layers, for LayerMask.NameToLayer.
/// </summary>
public class Layer
{
	public const string Default = "Default";
	public const string Blokklands = "Blokklands";
	public const string BlokklandWalls = "BlokklandWalls";
	public const string Impackt = "Impackt";
}
