/*
 * Draws a row of four top navigation buttons that load the Game, Settings, Instructions and About
 * scenes, and marks the current scene by drawing a one-item selection grid over its button. On
 * quit it saves sound, display, player and game-state settings to PlayerPrefs. If a Data.zip
 * archive is found, it then extracts it, through unzip on macOS or through a generated VBScript
 * run by cscript on Windows, and deletes the archive. Because timer is static, it keeps its value
 * across scene loads.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class GUINavegation : MonoBehaviour {
	public GUISkin skinleft;
	public GUISkin skincenter;
	public GUISkin skinright;
	public GUISkin skinalone;

	public static float timer = 0;

	void OnGUI () {

		int screenWidth;
		int screenHeight;

		//To maintain the same aspect ratio for different resolutions
		if (Screen.width < GUISettingss.widthLimit)
		{
			// Scales the GUI uniformly by Screen.width / widthLimit and lays out against a virtual
			// screen widthLimit wide. For example, a limit of 1024 on an 800x600 screen scales by
			// 0.78125, and the virtual height is 1024*600/800 = 768.
			GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.AngleAxis (0, new Vector3(0, 1, 0)), new Vector3(1.0f * Screen.width / GUISettingss.widthLimit, 1.0f * Screen.width / GUISettingss.widthLimit, 1));
			screenWidth = GUISettingss.widthLimit;
			screenHeight = GUISettingss.widthLimit * Screen.height / Screen.width;
		}
		else
		{
			screenWidth = Screen.width;
			screenHeight = Screen.height;
		}

		string toggle;
		// Inside the Game scene this button restarts the game. From any other scene it returns to
		// the game with its state untouched.
		if (Application.loadedLevelName == "Game") toggle = "New Game";
		else toggle = "Game";

		GUI.skin = skinleft;
		// The four 120-wide buttons sit side by side from centre-240 to centre+240.
		if (GUI.Button(new Rect(screenWidth / 2 - 240, 0, 120, 60), toggle))
		{
			// Only a restart clears the saved game state, the load flag and the timer before the
			// Game scene is reloaded.
			if (toggle == "New Game")
			{
				GameConfig.CurrentGameState = "|";
				GameConfig.loadGame = false;
				GUINavegation.timer = 0;
			}
			Application.LoadLevel("Game");
		}
		GUI.skin = skincenter;
		if (GUI.Button(new Rect(screenWidth / 2 - 120, 0, 120, 60), "Settings")) Application.LoadLevel("Settings");
		GUI.skin = skincenter;
		if (GUI.Button(new Rect(screenWidth / 2, 0, 120, 60), "Instructions")) Application.LoadLevel("Instructions");
		GUI.skin = skinright;
		if (GUI.Button(new Rect(screenWidth / 2 + 120, 0, 120, 60), "About")) Application.LoadLevel("About");

		GUI.skin = skincenter;
		// The grid has one entry and selection 0, so it draws that button in its selected style.
		// The ignored return value makes it display-only.
		if (Application.loadedLevelName == "Settings") GUI.SelectionGrid(new Rect(screenWidth / 2 - 120, 0, 120, 60), 0, new string[1]{"Settings"}, 1);
		if (Application.loadedLevelName == "Instructions") GUI.SelectionGrid(new Rect(screenWidth / 2, 0, 120, 60), 0, new string[1]{"Instructions"}, 1);
		GUI.skin = skinright;
		if (Application.loadedLevelName == "About") GUI.SelectionGrid(new Rect(screenWidth / 2 + 120, 0, 120, 60), 0, new string[1]{"About"}, 1);

	}

	void OnApplicationQuit()
	{
		// Booleans are stored as 1 or 0 because PlayerPrefs has no bool setter.
		PlayerPrefs.SetFloat("VolumeFX", GameConfig.soundsVolume);
		PlayerPrefs.SetFloat("VolumeBG", GUISettingss.volumeBG);
		PlayerPrefs.SetInt("Netbook", GUISettingss.netbook == true ? 1 : 0);
		PlayerPrefs.SetString("Language", GameConfig.lang);
		PlayerPrefs.SetInt("Players", GameConfig.iPlayers);
		PlayerPrefs.SetInt("BotLevel", GameConfig.botLevel);
		PlayerPrefs.SetInt("Computer", GameConfig.isBotPlayer == true ? 1 : 0);
		PlayerPrefs.SetInt("Controls", GameConfig.showControls == true ? 1 : 0);
		PlayerPrefs.SetInt("Messages", GameConfig.showMessages == true ? 1 : 0);
		PlayerPrefs.SetInt("Scroll", GameConfig.scrollMessages == true ? 1 : 0);
		// names must hold at least four entries, or indexing throws.
		PlayerPrefs.SetString("Player1", GameConfig.names[0]);
		PlayerPrefs.SetString("Player2", GameConfig.names[1]);
		PlayerPrefs.SetString("Player3", GameConfig.names[2]);
		PlayerPrefs.SetString("Player4", GameConfig.names[3]);
		PlayerPrefs.SetString("GameState", GameConfig.CurrentGameState);

		string output;
		if (Application.platform == RuntimePlatform.OSXPlayer) {
			if ( File.Exists(Application.dataPath + "/Data.zip") ) {
				// -o overwrites existing files and -d sets the target folder. The quotes keep
				// paths with spaces intact.
				output = Shell.shell("unzip", "-od \"" + Application.dataPath + "\" \"" + Application.dataPath + "/Data.zip\"");
				File.Delete(Application.dataPath + "/Data.zip");
			}
		}
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			// Update for Windows PC
			string pathToGame = (Application.dataPath.Substring(0,Application.dataPath.Length - 5));
			pathToGame = pathToGame.Replace("/", @"\");
			string pathToZipFile = pathToGame + @"\Data\Data.zip";
			string extractTemp = pathToGame + @"\Data\Temp";
			string directoryExtractTo = Application.dataPath;
			if (File.Exists(pathToZipFile)) {
				if (File.Exists(directoryExtractTo + "/Update.vbs")) File.Delete(directoryExtractTo + "/Update.vbs");
				StreamWriter sw = File.CreateText(directoryExtractTo + "/Update.vbs");
				sw.WriteLine("pathToZipFile = \"" + pathToZipFile + "\"");
				sw.WriteLine("extractTemp = \"" + extractTemp + "\"");
				sw.WriteLine("extractTo = \"" + pathToGame + "\"");
				sw.WriteLine("Set oUnzipFSO = CreateObject(\"Scripting.FileSystemObject\")");
				// Clears any leftover temp folder so that only this archive's contents get copied.
				sw.WriteLine("If oUnzipFSO.FolderExists(extractTemp) Then");
				sw.WriteLine("\toUnzipFSO.DeleteFolder(extractTemp)");
				sw.WriteLine("End If");
				sw.WriteLine("oUnzipFSO.CreateFolder(extractTemp)");
				sw.WriteLine("Set objShell = CreateObject(\"Shell.Application\")");
				sw.WriteLine("Set objSource = objShell.NameSpace(pathToZipFile).Items()");
				sw.WriteLine("Set objTarget = objShell.NameSpace(extractTemp)");
				sw.WriteLine("objTarget.CopyHere objSource");
				sw.WriteLine("Set objSource = objShell.NameSpace(extractTemp).Items()");
				sw.WriteLine("Set objTarget = objShell.NameSpace(extractTo)");
				// Shell CopyHere option 16 answers "Yes to All", so existing files are overwritten
				// without prompting.
				sw.WriteLine("intOptions = 16");
				sw.WriteLine("objTarget.CopyHere objSource, intOptions");
				sw.WriteLine("oUnzipFSO.DeleteFolder(extractTemp)");
				sw.Close();
				output = Shell.shell("cscript.exe", "\"" + directoryExtractTo + "/Update.vbs\"");
				File.Delete(pathToZipFile);
				File.Delete(directoryExtractTo + "/Update.vbs");
			}
		}
	}
}
