using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;

namespace Tests {
	// The game as the start command runs it (stubs/Player), in a load context of its own, so every
	// session starts with the game's statics new, as a new process would.
	public class PlayerSession : IDisposable {
		private static readonly string[] gameAssemblies = { "UnityEngine", "CommonLibrary", "PokerGame", "Player" };

		private class GameContext : AssemblyLoadContext {
			protected override Assembly Load(AssemblyName name) {
				return gameAssemblies.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
			}
		}

		private readonly GameContext context = new GameContext();
		private readonly TextWriter originalOut = Console.Out;
		private readonly StringBuilder logText = new StringBuilder();
		private readonly object player;
		private readonly MethodInfo execute;

		// settings, if given, replace some of the game's settings before it starts.
		public PlayerSession(short firstScene = 1, System.Collections.Generic.Dictionary<string, string> settings = null) {
			TestSupport.useCleanDataFolder();
			Console.SetOut(TextWriter.Synchronized(new StringWriter(logText)));
			Type playerType = type("PlayerStub.Player");
			player = Activator.CreateInstance(playerType);
			execute = playerType.GetMethod("execute");
			if (settings != null) {
				call("GameData.Instance", "getCurrentConfig", "port");
				System.Collections.Generic.Dictionary<string, string> config = (System.Collections.Generic.Dictionary<string, string>) get("GameData.Instance.config");
				foreach (var setting in settings)
					config[setting.Key] = setting.Value;
			}
			playerType.GetMethod("start").Invoke(player, new object[] { firstScene });
		}

		// Everything the game printed so far.
		public string log {
			get { lock (logText) return logText.ToString(); }
		}

		// Runs player commands (wait, click, call, dump) and returns what they printed.
		public string run(params string[] commands) {
			StringWriter output = new StringWriter();
			foreach (string command in commands)
				execute.Invoke(player, new object[] { command, output });
			return output.ToString();
		}

		public Type type(string name) {
			foreach (string assembly in gameAssemblies) {
				Type found = context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name);
				if (found != null)
					return found;
			}
			throw new ArgumentException("no game type " + name);
		}

		// A static member, or a member of the object a static Instance holds: "CommonLibrary.DeviceData.Instance.deviceID".
		public void set(string path, object value) {
			int dot = path.LastIndexOf('.');
			object owner = get(path.Substring(0, dot));
			PropertyInfo property = owner.GetType().GetProperty(path.Substring(dot + 1));
			if (property != null)
				property.SetValue(owner, value);
			else
				owner.GetType().GetField(path.Substring(dot + 1)).SetValue(owner, value);
		}

		public object get(string path) {
			string[] parts = path.Split('.');
			for (int i = parts.Length; i > 0; i--) {
				Type owner = gameAssemblies.Select(a => context.LoadFromAssemblyName(new AssemblyName(a)).GetType(string.Join(".", parts.Take(i)))).FirstOrDefault(t => t != null);
				if (owner == null)
					continue;
				object value = null;
				Type valueType = owner;
				foreach (string member in parts.Skip(i)) {
					const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
					PropertyInfo property = valueType.GetProperty(member, flags);
					value = property != null ? property.GetValue(value) : valueType.GetField(member, flags).GetValue(value);
					valueType = value.GetType();
				}
				return value;
			}
			throw new ArgumentException("no game member " + path);
		}

		// A method of the object at path, or a static method when path names a type.
		public object call(string path, string method, params object[] args) {
			Type owner = gameAssemblies.Select(a => context.LoadFromAssemblyName(new AssemblyName(a)).GetType(path)).FirstOrDefault(t => t != null);
			object target = owner == null ? get(path) : null;
			return (owner ?? target.GetType()).GetMethod(method).Invoke(target, args);
		}

		public void Dispose() {
			call("MessageHandler.Instance", "closeSocket");
			Console.SetOut(originalOut);
		}
	}
}
