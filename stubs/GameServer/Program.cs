// Runs the game server stand-in: dotnet run --project stubs/GameServer -- [port] (default 8080).
using System;
using System.Collections.Generic;
using System.Threading;

static class Program {
	static int Main(string[] args) {
		int port = 8080;
		if(args.Length > 0 && (!int.TryParse(args[0], out port) || port < 0 || port > 65535)) {
			Console.Error.WriteLine("usage: GameServer [port]");
			return 2;
		}
		GameServer server = new GameServer(port);
		server.postReceived += post => {
			List<string> pairs = new List<string>();
			foreach(KeyValuePair<string, string> field in post.fields) {
				pairs.Add(field.Key + "=" + field.Value);
			}
			Console.WriteLine("POST " + post.path + " {" + string.Join(", ", pairs) + "}");
		};
		string address = server.Start();
		Console.WriteLine("Game server stand-in on " + address + " (Ctrl+C stops it)");
		ManualResetEvent stop = new ManualResetEvent(false);
		Console.CancelKeyPress += (sender, e) => {
			e.Cancel = true;
			stop.Set();
		};
		stop.WaitOne();
		server.Stop();
		Console.WriteLine("Game server stand-in stopped");
		return 0;
	}
}
