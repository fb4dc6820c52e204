using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Runs the real game in the Unity stand-in (stubs/UnityPlayer) with the given commands on its
	/// standard input, against the server stand-in on loopback, and returns what it printed.
	/// </summary>
	static class Play
	{
		/// <summary>
		/// A player's way from the start into the town: enter, the default platform's login panel with
		/// the account, the notice, enter again.
		/// </summary>
		public static readonly string[] IntoTown = {
			"tap GUI_Entry/btnEnter", "type GUI_LoginPanel/txtAccount player1", "tap GUI_LoginPanel/btnOK",
			"tap GUI_NoticePanel/btnClose", "tap GUI_Entry/btnEnter", "", "", "" };

		/// <summary>
		/// Among Run's commands: once the commands before it have run (a screen is printed to know it),
		/// the server stand-in stops and a fresh one starts from its seed.
		/// </summary>
		public const string RestartServer = "# restart the server";

		/// <summary>
		/// Among Run's commands: the player quits and starts again on a new device (no saved data of
		/// its own), against the same server.
		/// </summary>
		public const string RestartPlayer = "# restart the player";

		public static string Run(params string[] commands)
		{
			string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Process server = _StartServer();
			StringBuilder output = new StringBuilder();
			int screensSent = 0, screensSeen = 0, players = 1;
			Action screenSeen = () => Interlocked.Increment(ref screensSeen);
			Process player = _StartPlayer(root, output, screenSeen);
			try
			{
				foreach (string c in commands)
				{
					if (c == RestartPlayer)
					{
						player.StandardInput.Close();
						player.WaitForExit();
						player.Dispose();
						player = _StartPlayer(root + "-" + ++players, output, screenSeen);
						continue;
					}
					if (c != RestartServer)
					{
						if (c == "screen") screensSent++;
						player.StandardInput.WriteLine(c);
						continue;
					}
					player.StandardInput.WriteLine("screen");
					screensSent++;
					Stopwatch wait = Stopwatch.StartNew();
					while (Volatile.Read(ref screensSeen) < screensSent && wait.Elapsed.TotalSeconds < 120) Thread.Sleep(50);
					server.Kill();
					server.WaitForExit();
					server.Dispose();
					server = _StartServer();
				}
				player.StandardInput.Close();
				player.WaitForExit();
				lock (output) return output.ToString();
			}
			finally
			{
				player.Dispose();
				server.Kill();
				server.Dispose();
				Directory.Delete(root, true);
				for (int i = 2; i <= players; i++) Directory.Delete(root + "-" + i, true);
			}
		}

		static Process _StartPlayer(string root, StringBuilder output, Action screenSeen)
		{
			Process player = Start("UnityPlayer.dll", "--root " + root);
			player.OutputDataReceived += (s, e) =>
			{
				if (e.Data == null) return;
				lock (output) output.AppendLine(e.Data);
				if (e.Data == "> screen") screenSeen();
			};
			player.BeginOutputReadLine();
			return player;
		}

		// The player connects at once, so it starts when the server says it listens.
		static Process _StartServer()
		{
			Process server = Start("GameServer.dll", "");
			string listening = server.StandardOutput.ReadLine();
			if (listening == null || !listening.StartsWith("GameServer: listening")) throw new InvalidOperationException("the server stand-in did not start");
			server.StandardOutput.ReadToEndAsync();
			return server;
		}

		static Process Start(string dll, string args)
		{
			var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\" " + args)
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				UseShellExecute = false,
				WorkingDirectory = AppContext.BaseDirectory,
			};
			return Process.Start(info);
		}
	}
}
