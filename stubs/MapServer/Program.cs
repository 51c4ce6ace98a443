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
			string text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("MAP_SERVER_PORT");
			Server server = new Server(string.IsNullOrEmpty(text) ? 8080 : int.Parse(text));
			Console.WriteLine("MapServer listening on " + server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
