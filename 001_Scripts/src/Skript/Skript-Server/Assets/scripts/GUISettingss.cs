using UnityEngine;

[System.Serializable]
public class GUISettingss : MonoBehaviour {

	public static int widthLimit = 1280;
	public static float volumeBG = 0;
	public static bool netbook = false;
	public static bool lite = false;
	public GUISkin skinrest;
	public GUIStyle CustomText;
	private static string[] languageCodes = new string[6] {"en", "fr", "de", "it", "pt", "es"};
	// The game's languages, as GameConfig.Start gives their codes
	private static string[] gameCodes = new string[7] {"en", "fr", "de", "it", "jp", "pt", "es"};
	private string[] languages = System.Enum.GetNames(typeof(GameConfig.Languages));
	private string[] volumes = new string[5] {"0%", "25%", "50%", "75%", "100%"};
	private string[] levels = new string[3] {"Easy", "Medium", "Hard"};
	private string[] onOff = new string[2] {"Off", "On"};
	private int left;

	// The language of the instructions: the game's language (GameConfig.lang), English where they have none.
	public static int selectionLanguage {
		get {
			int index = System.Array.IndexOf(languageCodes, GameConfig.lang);
			return index < 0 ? 0 : index;
		}
	}

	void OnGUI () {
		int screenWidth;
		int screenHeight;
		//To maintain the same aspect ratio for different resolutions
		if (Screen.width < widthLimit)
		{
			GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.AngleAxis (0, new Vector3(0, 1, 0)), new Vector3(1.0f * Screen.width / widthLimit, 1.0f * Screen.width / widthLimit, 1));
			screenWidth = widthLimit;
			screenHeight = widthLimit * Screen.height / Screen.width;
		}
		else
		{
			screenWidth = Screen.width;
			screenHeight = Screen.height;
		}
		GUI.skin = skinrest;
		left = screenWidth / 2 - 480;
		GameConfig.soundsVolume = Row(0, "Sound Effects", Mathf.RoundToInt(GameConfig.soundsVolume * 4), volumes) / 4f;
		volumeBG = Row(1, "Music", Mathf.RoundToInt(volumeBG * 4), volumes) / 4f;
		// A saved game holds the tiles of one language and the racks of its players: changing either starts a new game
		int current = System.Array.IndexOf(gameCodes, GameConfig.lang);
		int language = Row(2, "Language", current, languages);
		int players = Row(3, "Players", GameConfig.iPlayers == 4 ? 1 : 0, new string[2] {"2", "4"}) == 1 ? 4 : 2;
		if (language != current || players != GameConfig.iPlayers) {
			GameConfig.lang = gameCodes[language];
			GameConfig.iPlayers = players;
			GameConfig.ClearGameState();
		}
		GameConfig.isBotPlayer = Row(4, "Computer", GameConfig.isBotPlayer ? 1 : 0, onOff) == 1;
		GameConfig.botLevel = Row(5, "Computer Level", GameConfig.botLevel, levels);
		GameConfig.showControls = Row(6, "Show Controls", GameConfig.showControls ? 1 : 0, onOff) == 1;
		GameConfig.showMessages = Row(7, "Show Messages", GameConfig.showMessages ? 1 : 0, onOff) == 1;
		GameConfig.scrollMessages = Row(8, "Scroll Messages", GameConfig.scrollMessages ? 1 : 0, onOff) == 1;
		for (int i = 0; i < 4; i++) {
			GUI.Label(new Rect(left + i % 2 * 480, 530 + i / 2 * 50, 120, 40), "Player " + (i + 1), CustomText);
			GameConfig.names[i] = GUI.TextField(new Rect(left + 120 + i % 2 * 480, 530 + i / 2 * 50, 300, 40), GameConfig.names[i]);
		}
	}

	// One row of settings: its name, then its choices; returns the chosen one.
	private int Row (int row, string name, int selected, string[] choices) {
		GUI.Label(new Rect(left, 80 + row * 50, 240, 40), name, CustomText);
		return GUI.SelectionGrid(new Rect(left + 240, 80 + row * 50, 120 * choices.Length, 40), selected, choices, choices.Length);
	}
}
