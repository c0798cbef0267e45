// The console of the plain stand-in of the game's server: `dotnet run --project stubs/GameServer [-- PORT]`.
// It answers the login by itself and serves the tracking address of the settings. Each input line
// `CLASSID JSON` is sent to the connected client as a frame; `sleep S` pauses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServerStub {
	public static class Program {
		public static void Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(setting("port"));
			GameServer server = new GameServer();
			server.start(port);
			Console.WriteLine("GameServer listening on localhost:" + port);
			server.startTracking(setting("tracking"));
			string line;
			while ((line = Console.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0)
					continue;
				string[] parts = line.Split(' ', 2);
				if (parts[0] == "sleep") {
					Thread.Sleep((int) (double.Parse(parts[1], CultureInfo.InvariantCulture) * 1000));
				} else {
					int classID;
					if (int.TryParse(parts[0], out classID))
						server.send(classID, parts.Length > 1 ? parts[1] : "{}");
					else
						Console.WriteLine("expected CLASSID JSON or sleep S: " + line);
				}
			}
			// Keep answering once the input ends, until the process is stopped.
			Thread.Sleep(Timeout.Infinite);
		}

		private static string setting(string key) {
			string path = Path.Combine(AppContext.BaseDirectory, "settings.json");
			return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))[key];
		}
	}
}
