/// <summary>
/// The game-play state of the menu's state machine.
/// </summary>
public class StateGamePlay
{
	public int munches;

	public void PlayMunch()
	{
		munches++;
	} // end PlayMunch()
}
