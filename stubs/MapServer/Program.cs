// Stand-in for the game's level server: starts MapServer.Server on the port given (see MapServer.cs).
using System;
using System.Threading;

namespace MapServer
{
	public static class Program
	{
		// Runs the stand-in level server until the process is killed or stopped with Ctrl+C. It does
		// not stop when stdin closes, so that it can run in the background of a script.
		static void Main(string[] args)
		{
			string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("MAP_SERVER_PORT");
			Server server = new Server(string.IsNullOrEmpty(portText) ? 8080 : int.Parse(portText));
			Console.WriteLine("MapServer listening on " + server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
