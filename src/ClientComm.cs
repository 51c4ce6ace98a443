namespace ServerCommunication
{
	/// <summary>
	/// The game's connection to its back-end server.
	/// </summary>
	public class ClientComm
	{
	}
}
