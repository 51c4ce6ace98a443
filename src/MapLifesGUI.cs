/// <summary>
/// The lives display: wings, the restore timer and the life-loss animation.
/// </summary>
public class MapLifesGUI : GUILayer
{
}
