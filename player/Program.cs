// The console player: starts the game at Splash and runs its frames at a fixed simulated time step,
// reading commands from standard input, one a line (see the README). SKRIPT_PREFS names the folder
// of the preferences file; SKRIPT_SEED seeds Random.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program {
	const float Settle = 3;
	// a drag at a person's pace, so tiles that slide back reach their places
	const float DragTime = 1;

	static void Main() {
		// Fixed number formats, so "wait 0.5" parses and the rects that "gui" prints use a dot on
		// any machine locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.folder = Environment.GetEnvironmentVariable("SKRIPT_PREFS")
			?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/.config/unity3d/quabeTix Games/Skript";
		// Unity's runtime answers the home folder for the Personal folder on Linux, where the game keeps its songs
		Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
		string seed = Environment.GetEnvironmentVariable("SKRIPT_SEED");
		// A seed that is not an integer throws here, outside the command loop's catch, and so ends
		// the player.
		if (seed != null) UnityEngine.Random.InitState(int.Parse(seed));
		Engine.buildScene = Scenes.Build;
		Application.LoadLevel("Splash");
		// One frame runs before the first command is read.
		Engine.Frame();
		string line;
		// The end of input and a "quit" line both lead to Engine.Quit below.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			// Only parse and index errors are reported and skipped, such as "drag r3" with one
			// place; any other exception ends the player.
			try {
				Run(line.Trim());
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("Cannot read: " + line);
			}
		}
		Engine.Quit();
	}

	static void Run(string line) {
		// The first word is the command and the rest is one argument, so a label such as "Assisted
		// Move" keeps its space.
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0]) {
		case "wait":
			Wait(float.Parse(arg, CultureInfo.InvariantCulture));
			return;
		case "key":
			Press(arg.ToLowerInvariant(), Input.mousePosition);
			break;
		case "click":
			int number;
			// Text that parses as an integer is always taken as the 1-based number that "gui"
			// prints. Any other text finds the first control with that text, skipping labels and
			// boxes.
			int found = int.TryParse(arg, out number) ? number - 1 : GUI.drawn.FindIndex(item => item.text == arg && item.kind != "Label" && item.kind != "Box");
			if (found < 0 || found >= GUI.drawn.Count) {
				Console.WriteLine("No control " + arg);
				return;
			}
			Rect r = GUI.drawn[found].rect;
			// GUI rects count y from the top and the mouse counts from the bottom. For a rect at y
			// 100 with height 40 on a 768-high screen, the press lands at 768 - 120 = 648.
			Press("mouse 0", new Vector3(r.x + r.width / 2, Screen.height - (r.y + r.height / 2), 0));
			break;
		case "type":
			Input.inputString = arg;
			Engine.Frame();
			break;
		case "drag":
			string[] places = arg.Split(' ');
			Vector3 from = Place(places[0]), to = Place(places[1]);
			Input.mousePosition = from;
			Input.SetKey("mouse 0", true);
			Engine.Frame();
			// With a step of 0.02 s this gives 50 moves. If it rounds to 0, the button is released
			// at the start point.
			int frames = Mathf.RoundToInt(DragTime / Engine.step);
			for (int i = 1; i <= frames; i++) {
				// i runs from 1 to frames, so the last move lands exactly on the target.
				Input.mousePosition = from + (to - from) * ((float)i / frames);
				Engine.Frame();
			}
			Input.SetKey("mouse 0", false);
			Engine.Frame();
			break;
		case "rclick":
			Press("mouse 1", Place(arg));
			break;
		case "tap":
			Press("mouse 0", Place(arg));
			break;
		case "gui":
			for (int i = 0; i < GUI.drawn.Count; i++) {
				GUIItem item = GUI.drawn[i];
				Console.WriteLine("{0} {1} \"{2}\" ({3},{4} {5}x{6}){7}{8}", i + 1, item.kind, item.text.Replace("\n", "\\n"), item.rect.x, item.rect.y,
					item.rect.width, item.rect.height, item.selected ? " selected" : string.Empty, item.enabled ? string.Empty : " disabled");
			}
			return;
		case "board":
			Board();
			return;
		default:
			if (line != string.Empty && !line.StartsWith("#")) Console.WriteLine("Unknown command: " + line);
			return;
		}
		// Only commands that feed input reach here and get Settle seconds of frames; wait, gui,
		// board and unknown lines return early.
		Wait(Settle);
	}

	static void Wait(float seconds) {
		// The time rounds to whole frames, so zero, negative or very short waits run no frame.
		for (int n = Mathf.RoundToInt(seconds / Engine.step); n > 0; n--) Engine.Frame();
	}

	// A key or mouse button pressed for a frame, then released.
	static void Press(string key, Vector3 mouse) {
		// The position is set before the press so that the press frame sees it.
		Input.mousePosition = mouse;
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
		Engine.Frame();
	}

	// The screen point of a board cell "c,r" (0,0 the centre, r=7 the top row) or of a rack slot "rN".
	static Vector3 Place(string place) {
		Vector3 world;
		// Rack slots count from r0. A cell with one number throws an index error, which the loop
		// reports.
		if (place.StartsWith("r")) world = Helpers.Coordinates.GetPosOnRack(int.Parse(place.Substring(1)));
		else {
			string[] cell = place.Split(',');
			world = Helpers.Coordinates.BoardCoordToPos(new Vector2(int.Parse(cell[0]), int.Parse(cell[1])));
		}
		return Camera.main.WorldToScreenPoint(world);
	}

	// Placed tiles in capitals, this turn's tiles in small letters; then the current player's rack.
	static void Board() {
		GameObject boardObject = GameObject.Find("Board"), manager = GameObject.Find("GameManager");
		CBoard board = boardObject == null ? null : boardObject.GetComponent<CBoard>();
		// These are private fields read by name; a renamed field makes Field throw, and that ends
		// the player.
		CPlayer[] players = manager == null ? null : (CPlayer[])Field(manager.GetComponent<GameManager>(), "players");
		if (board == null || board.Tiles == null || players == null) {
			Console.WriteLine("No game");
			return;
		}
		// Rows run from 7 down to -7, so the top row prints first.
		for (int r = 7; r >= -7; r--) {
			string row = r.ToString().PadLeft(3) + " ";
			for (int c = -7; c <= 7; c++) {
				CTile tile = board.GetTileAt(new Vector2(c, r));
				row += tile == null ? " ." : " " + (board.Contains(tile) ? char.ToUpper(tile.Letter) : tile.Letter);
			}
			Console.WriteLine(row);
		}
		// The same index picks the player's name and the player's rack.
		int current = (int)Field(manager.GetComponent<GameManager>(), "cntPlayerIndex");
		string rack = GameConfig.names[current] + ":";
		for (int i = 0; i < players[current].Rack.Length; i++) {
			GameObject tile = players[current].Rack[i];
			// An entry prints as "r0=E1", letter then value, or as "r0=-" for an empty slot.
			rack += " r" + i + "=" + (tile == null ? "-" : char.ToUpper(tile.GetComponent<CTile>().Letter) + tile.GetComponent<CTile>().Value.ToString());
		}
		Console.WriteLine(rack);
	}

	static object Field(object target, string name) {
		return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}
}
