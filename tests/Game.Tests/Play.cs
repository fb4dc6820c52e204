using System;
using System.Diagnostics;
using System.IO;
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

		public static string Run(params string[] commands)
		{
			string dir = AppContext.BaseDirectory;
			string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			using (Process server = Start("GameServer.dll", ""))
			{
				// The player connects at once, so it starts when the server says it listens.
				string listening = server.StandardOutput.ReadLine();
				if (listening == null || !listening.StartsWith("GameServer: listening")) throw new InvalidOperationException("the server stand-in did not start");
				server.StandardOutput.ReadToEndAsync();
				try
				{
					using (Process player = Start("UnityPlayer.dll", "--root " + root))
					{
						foreach (string c in commands) player.StandardInput.WriteLine(c);
						player.StandardInput.Close();
						string output = player.StandardOutput.ReadToEnd();
						player.WaitForExit();
						return output;
					}
				}
				finally
				{
					server.Kill();
					Directory.Delete(root, true);
				}
			}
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
