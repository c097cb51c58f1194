// The game's five scenes, built from the game's own components with the fields that the Unity inspector
// would set. Art, clips, movies, skins and styles are blank placeholders named after their fields.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Scenes {
	/// <summary>
	/// Every scene starts with a camera eight units above the origin; a level name that matches
	/// none of the five cases leaves that camera as the whole scene.
	/// </summary>
	public static void Build(string level) {
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 8, 0);
		switch (level) {
		case "Splash":
			GameObject loading = new GameObject("loading");
			Script<Rotate>(loading);
			GameObject splash = new GameObject("Splash");
			// the intro plays for a few seconds, as under Unity, while the Splash makes its checks
			splash.AddComponent<AudioSource>().clip = new AudioClip { name = "intro", length = 3 };
			Script<PlayIntroSound>(splash).loading = loading;
			GameObject music = new GameObject("BackgroundMusic");
			music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
			Script<BackgroundMusic>(music);
			break;
		case "Game":
			TextAssets assets = Script<TextAssets>(new GameObject("TextAssets"));
			// Each entry holds a TextAssets field prefix and a file code, the same seven codes as
			// GUISettingss.gameCodes. For example, "french fr" sets frenchAlphabet from alffr.xml
			// and frenchDictionary from dicfr.txt.
			foreach (string language in new[] { "english en", "french fr", "german de", "italian it", "japanese jp", "portuguese pt", "spanish es" }) {
				string[] names = language.Split(' ');
				SetAsset(assets, names[0] + "Alphabet", "alf" + names[1] + ".xml");
				SetAsset(assets, names[0] + "Dictionary", "dic" + names[1] + ".txt");
			}
			Script<GameConfig>(new GameObject("GameConfig"));
			CBoard board = Script<CBoard>(new GameObject("Board"));
			GameObject bag = new GameObject("Bag");
			Script<CTileBag>(bag).tilePrefab = TilePrefab();
			new GameObject("Players");
			GameObject messages = new GameObject("MessageDisplayer");
			Script<MessageDisplayer>(messages);
			GameObject manager = new GameObject("GameManager");
			manager.AddComponent<AudioSource>();
			GameManager game = Script<GameManager>(manager);
			// These references are set after Script returns. Script fills only null fields of
			// skin, style, clip, movie and texture types, so GameObject fields such as these are
			// left for the scene to set.
			game.gameBag = bag;
			game.gameBoard = board.gameObject;
			game.messageDisplayerObject = messages;
			game.assistedGameMove = true;
			Script<GUINavegation>(new GameObject("GUINavegation"));
			GameObject trial = new GameObject("TrialControl");
			trial.AddComponent<AudioSource>();
			Script<TrialControl>(trial).board = board;
			break;
		case "Settings":
			Script<GUINavegation>(new GameObject("GUINavegation"));
			Script<GUISettingss>(new GameObject("GUISettingss"));
			break;
		case "Instructions":
			Script<GUINavegation>(new GameObject("GUINavegation"));
			GUIInstructions instructions = Script<GUIInstructions>(new GameObject("GUIInstructions"));
			// The six flags follow the order of GUISettingss.languageCodes, which has no Japanese.
			// Each skin is named like "French flag", which is the text the stub's SelectionGrid
			// records for an empty cell.
			instructions.skinFlags = Array.ConvertAll(new[] { "English", "French", "German", "Italian", "Portuguese", "Spanish" }, flag => new GUISkin { name = flag + " flag" });
			break;
		case "About":
			Script<GUINavegation>(new GameObject("GUINavegation"));
			Script<GUIAbout>(new GameObject("GUIAbout"));
			break;
		}
	}

	// A script with blank placeholders in its art, clip, movie, skin and style fields.
	static T Script<T>(GameObject go) where T : Component {
		T script = go.AddComponent<T>();
		// Only public instance fields are filled, and only while they are still null, so a value
		// from a field initializer stays.
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type type = field.FieldType;
			if (field.GetValue(script) != null) continue;
			if (type == typeof(GUIStyle)) field.SetValue(script, new GUIStyle());
			else if (type == typeof(GUISkin) || type == typeof(AudioClip) || type == typeof(MovieTexture) || type == typeof(Texture2D)) {
				// The blank is named after its field so it can be traced. For example,
				// GUISettingss.skinrest becomes a GUISkin named "skinrest", and its CustomText
				// gets an empty GUIStyle.
				UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
				blank.name = field.Name;
				field.SetValue(script, blank);
			}
		}
		return script;
	}

	static void SetAsset(TextAssets assets, string field, string file) {
		// A missing file leaves that TextAssets field unset and prints a line instead of throwing.
		string path = Path.Combine(Application.dataPath, file);
		if (File.Exists(path)) typeof(TextAssets).GetField(field).SetValue(assets, new TextAsset(file, File.ReadAllBytes(path)));
		else Console.WriteLine("Missing " + path + ": run tools/install.sh");
	}

	// The tile prefab, kept off the screen: a box with a renderer, and its "letter" and "value" texts.
	static GameObject TilePrefab() {
		GameObject tile = new GameObject("Tile");
		// At x = -100 the prefab stays out of view and out of reach of clicks. With the camera at
		// height 8, orthographic size 4 and an 800-pixel-high screen, one unit is 100 pixels, so
		// the 1280-pixel-wide screen spans only x -6.4 to 6.4.
		tile.transform.position = new Vector3(-100, 0, 0);
		// The collider is tileSize square and 0.1 high, so a downward ray hits the tile anywhere
		// over that footprint.
		tile.AddComponent<BoxCollider>().size = new Vector3(GameConfig.tileSize, 0.1f, GameConfig.tileSize);
		tile.AddComponent<MeshRenderer>();
		foreach (string text in new[] { "letter", "value" }) {
			GameObject child = new GameObject(text);
			child.AddComponent<TextMesh>();
			child.AddComponent<MeshRenderer>();
			child.transform.parent = tile.transform;
		}
		return tile;
	}
}
