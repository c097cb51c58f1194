using System;
using System.Diagnostics;
using System.IO;

// Runs the console player as a player does: commands on its standard input, what it prints returned.
// Each Play has its own preferences and home folders, so runs and tests keep their own.
class Play {
	public readonly string Folder = Directory.CreateTempSubdirectory("skript").FullName;

	public string Run(string commands, int seed = 1) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Skript.Player.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Folder
		};
		start.Environment["SKRIPT_PREFS"] = Path.Combine(Folder, "prefs");
		start.Environment["SKRIPT_SEED"] = seed.ToString();
		start.Environment["HOME"] = Folder;
		start.Environment["PATH"] = Folder + ":" + Environment.GetEnvironmentVariable("PATH");
		using (Process player = Process.Start(start)) {
			player.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			player.StandardInput.Close();
			string output = player.StandardOutput.ReadToEnd();
			player.WaitForExit();
			return output;
		}
	}
}
