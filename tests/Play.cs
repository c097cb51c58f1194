using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

// Runs the console player as a player does: commands on its standard input, what it prints returned.
// Each Play has its own preferences and home folders, so runs and tests keep their own.
class Play {
	/// <summary>
	/// A fresh temporary folder is made for each Play and is not removed here.
	/// </summary>
	public readonly string Folder = Directory.CreateTempSubdirectory("skript").FullName;
	string proxy;

	public string Run(string commands, int seed = 1) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Skript.Player.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Folder
		};
		start.Environment["SKRIPT_PREFS"] = Path.Combine(Folder, "prefs");
		start.Environment["SKRIPT_SEED"] = seed.ToString();
		// HOME in the folder puts the game's songs and documents inside it.
		start.Environment["HOME"] = Folder;
		// The folder comes first on PATH, so the xdg-open written by Browser is found before any
		// other.
		start.Environment["PATH"] = Folder + ":" + Environment.GetEnvironmentVariable("PATH");
		if (proxy != null) start.Environment["http_proxy"] = proxy;
		using (Process player = Process.Start(start)) {
			// "; " separates commands in the tests. The final line break lets the last command be
			// read.
			player.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			// Closing input ends the player's command loop after the last command, even without
			// "quit".
			player.StandardInput.Close();
			// Output is read while the test waits, so a full pipe cannot stall the player.
			Task<string> output = player.StandardOutput.ReadToEndAsync();
			// a player that hangs is stopped, and what it printed is returned
			if (!player.WaitForExit(120000)) player.Kill(true);
			return output.Result;
		}
	}

	// Preferences for the runs that follow, as the game writes them: a key, a tab and a value a line.
	public void Prefs(string lines) {
		Directory.CreateDirectory(Path.Combine(Folder, "prefs"));
		// Writing replaces the whole preferences file.
		File.WriteAllText(Path.Combine(Folder, "prefs", "prefs"), lines);
	}

	// A browser in the runs that follow: it notes each address it is given in the file "opened", then runs the shell lines given.
	public void Browser(string then = "") {
		string browser = Path.Combine(Folder, "xdg-open");
		// Each call appends its arguments as one line, so "opened" lists the addresses in call
		// order.
		File.WriteAllText(browser, "#!/bin/sh\necho \"$@\" >> \"$(dirname \"$0\")/opened\"\n" + then);
		File.SetUnixFileMode(browser, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
	}

	// The web, for the runs that follow: a proxy on this machine answers the URLs given and 404 to the others.
	public void Serve(Dictionary<string, string> answers) {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// Port 0 lets the system choose a free port.
		proxy = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(() => {
			while (true)
				using (TcpClient client = listener.AcceptTcpClient()) {
					StreamReader request = new StreamReader(client.GetStream());
					// Requests through a proxy carry the full URL, so the keys of answers are full
					// URLs.
					string url = request.ReadLine().Split(' ')[1];
					// Skips the headers up to the blank line.
					while (!string.IsNullOrEmpty(request.ReadLine())) { }
					string answer;
					byte[] body = Encoding.ASCII.GetBytes(answers.TryGetValue(url, out answer) ? answer : "Not found");
					// A missing key leaves answer null and gives 404. Each connection serves one
					// request and is then closed.
					string head = (answer != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
					client.GetStream().Write(Encoding.ASCII.GetBytes(head));
					client.GetStream().Write(body);
				}
		}) { IsBackground = true }.Start();
	}
}
