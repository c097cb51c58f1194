/*
 * Plays the intro video and its audio, copies saved settings from PlayerPrefs into static game
 * state, then checks the stored email and key against three license kinds in turn, asking a server
 * to confirm a local match. It then fetches the published version numbers and, on OS X or Windows
 * standalone players when only the minor version differs, downloads a data archive. The coroutine
 * sets allchecks last. Update waits for that flag and for the video and audio to end before
 * loading the Game scene, or loads it after 15 seconds unless a download is running.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Text;
using System.Text.RegularExpressions;

[Serializable]
public class PlayIntroSound : MonoBehaviour {

	public GUIStyle CustomText;
	[NonSerialized]
	public static string gameversion = "2.1.0.0";
	private string messageString = string.Empty;
	private string theresult;
	[NonSerialized]
	public static object theemail=null;
	[NonSerialized]
	public static object thecode=null;
	public MovieTexture MyVideoTexture;
	[NonSerialized]
	public static object publishedversion=null;
	[NonSerialized]
	public static object previousversion=null;
	[NonSerialized]
	public static object majorversion=null;
	[NonSerialized]
	public static object publmajorversion=null;
	[NonSerialized]
	public static bool allchecks=false;
	private bool updating=false;
	private float upgprogress=0f;
	public GameObject loading;
	public GUISkin skinrest;
	
	/// <summary>
	/// Resetting the flags first keeps Update from leaving the scene before the new coroutine has
	/// finished its checks.
	/// </summary>
	public virtual void Start (){
		updating =false;
		allchecks=false;
		StartCoroutine_Auto(InitializeGame());
	}
	public virtual IEnumerator InitializeGame (){
		if (!MyVideoTexture.isPlaying) {
			MyVideoTexture.Play();
			audio.Play();
		}
		// The published values start equal to the local ones, so if a version fetch fails the
		// later Equals checks see no difference and offer neither an update nor the download
		// button.
		gameversion = "2.1.0.0";
		publishedversion = gameversion;
		majorversion = "7";
		publmajorversion = majorversion;
		GUIAbout.coincharged = false;
		// Each setting falls back to its default when no key is stored. Flags are stored as ints,
		// where 1 means true and any other value false.
		GameConfig.soundsVolume = PlayerPrefs.GetFloat("VolumeFX", 1f);
		GUISettingss.volumeBG = PlayerPrefs.GetFloat("VolumeBG", 0f);
		GameConfig.lang = PlayerPrefs.GetString("Language", "en");
		GameConfig.iPlayers = PlayerPrefs.GetInt("Players", 2);
		GameConfig.botLevel = PlayerPrefs.GetInt("BotLevel", 0);
		GameConfig.isBotPlayer = ((PlayerPrefs.GetInt("Computer", 1)!=1) ? false : true );
		GameConfig.showControls = ((PlayerPrefs.GetInt("Controls", 1)!=1) ? false : true );
		GameConfig.showMessages = ((PlayerPrefs.GetInt("Messages", 1)!=1) ? false : true );
		GameConfig.scrollMessages = ((PlayerPrefs.GetInt("Scroll", 1)!=1) ? false : true );
		// GameConfig.names must have at least four slots.
		GameConfig.names[ 0] = PlayerPrefs.GetString("Player1", "Player 1");
		GameConfig.names[ 1] = PlayerPrefs.GetString("Player2", "Player 2");
		GameConfig.names[ 2] = PlayerPrefs.GetString("Player3", "Player 3");
		GameConfig.names[ 3] = PlayerPrefs.GetString("Player4", "Player 4");
		GameConfig.CurrentGameState = PlayerPrefs.GetString("GameState", "|");
		theemail = PlayerPrefs.GetString("Email", string.Empty);
		thecode = PlayerPrefs.GetString("KeyCode", string.Empty);
		GUINavegation.timer = PlayerPrefs.GetFloat("Time", 0f);
		yield return new WaitForSeconds(1);
		// An email of six characters or fewer, including the empty default, skips every license
		// check and leaves the game locked.
		if (((string)theemail).Length > 6) {
			// The key is tried as a Subscription key, then as PayPerPlay, then as Skript. Only a
			// failed Skript match shows the incorrect-key message.
			string genPwd = GUIAbout.generatePassword((string)(theemail), "Subscription");
			if (genPwd==(string)thecode) {
				string expiration = null;
				string validation = null;
				WWWForm form = new WWWForm();
				form.AddField("id","null");
		    	form.AddField("Key", ((string)thecode));
		    	WWW www = new WWW(GUIAbout.thesaddress, form);
				yield return www;
				if (!String.IsNullOrEmpty(www.error)) {
					theresult = "Error";
				}
				else {
		       		theresult = www.text;
		       		// The markup is stripped and the reply split on '>', for example
		       		// "a<br>b<br>c<br>d" becomes a, b, c, d, giving result b, expiration c and
		       		// validation d. With fewer than four parts the indexing throws, the coroutine
		       		// stops before allchecks is set, and only the 15-second path in Update leaves
		       		// the scene.
		       		if (theresult!=null && theresult!=string.Empty) {
						theresult = theresult.Replace("<br",string.Empty);
						string[] tempArray = theresult.Split(">"[0]);
						theresult = tempArray[1];
						expiration = tempArray[2];
						validation = tempArray[3];
		       		}
				}
				// Retries once. The second request starts before the two-second wait, so the wait
				// overlaps the download.
				if (theresult==null) {
						www = new WWW(GUIAbout.thesaddress, form);
						yield return new WaitForSeconds(2);
						yield return www;
						if (!String.IsNullOrEmpty(www.error)) {
							theresult = "Error";
						}
						else {
			       			theresult = www.text;
			       			if (theresult!=null && theresult!=string.Empty) {
								theresult = theresult.Replace("<br",string.Empty);
								string[] tempArray = theresult.Split(">"[0]);
								theresult = tempArray[1];
								expiration = tempArray[2];
								validation = tempArray[3];
			       			}
						}
					}
				// An empty reply means not registered, and "Error" means no connection. A reply
				// equal to this machine's address is checked for validity. Any other reply except
				// "Unassigned" means another machine holds the license. "Unassigned" sets no
				// message and does not unlock.
				if (theresult==string.Empty) messageString="This license is not registered \nas a previous purchase.";
				if (theresult=="Error") messageString="Please connect your computer to the \nInternet to validate your subscription.";
				string mac = GUIAbout.getMacAddress();
				if (theresult==mac && validation=="EXPIRED") messageString="This subscription has expired.\nPlease visit www.vendor.example to renew it.";
				if (theresult==mac && validation=="VALID") {
					GUIAbout.unlocked=true;
					GUIAbout.expiration = (string)expiration;
				}
				if (theresult!=null && theresult!="Error" && theresult!=mac && theresult!=string.Empty && theresult!="Unassigned") messageString="There is another computer \nregistered with this license.";
			}
		else {
			// Coins are zeroed first, so any failed pay-per-play check leaves none.
			GUIAbout.koins=0;
			string genPwd2 = GUIAbout.generatePassword((string)(theemail), "PayPerPlay");
			if (genPwd2==(string)thecode) {
				int coinCount = 0;
				WWWForm form = new WWWForm();
				form.AddField("id","null");
		    	form.AddField("Key", ((string)thecode));
		    	WWW www = new WWW(GUIAbout.thepaddress, form);
				yield return www;
				if (!String.IsNullOrEmpty(www.error)) {
			 		theresult = "Error";
			 	}
			 	else {
		       		theresult = www.text;
		       		if (theresult!=null && theresult!=string.Empty) {
						theresult = theresult.Replace("<br",string.Empty);
						string[] tempArray = theresult.Split(">"[0]);
						theresult = tempArray[1];
						// int.Parse throws if the count part is not a whole number.
						coinCount = int.Parse(tempArray[2]);
		       		}
			 	}
			 	if (theresult==null) {
						www = new WWW(GUIAbout.thepaddress, form);
						yield return new WaitForSeconds(2);
						yield return www;
						if (!String.IsNullOrEmpty(www.error)) {
					 		theresult = "Error";
					 	}
					 	else {
				       		theresult = www.text;
				       		if (theresult!=null && theresult!=string.Empty) {
								theresult = theresult.Replace("<br",string.Empty);
								string[] tempArray = theresult.Split(">"[0]);
								theresult = tempArray[1];
								coinCount = int.Parse(tempArray[2]);
				       		}
					 	}
					}
				if (theresult==string.Empty) messageString="This license is not registered \nas a previous purchase.";
				if (theresult=="Error") messageString="Please connect your computer to the \nInternet to validate your game coins.";
				string mac = GUIAbout.getMacAddress();
				if (theresult==mac) {
					GUIAbout.koins = coinCount;
					// A count below one is shown as finished and clamped, so -3 becomes 0.
					if (coinCount<1) {
						messageString="Your game coins are finished. Please visit \nwww.vendor.example to purchase some more.";
						GUIAbout.koins=0;
					}
				}
				if (theresult!=null && theresult!="Error" && theresult!=mac && theresult!=string.Empty && theresult!="Unassigned") messageString="There is another computer \nregistered with this license.";
			}
		else {
				string genPwd3 = GUIAbout.generatePassword((string)(theemail), "Skript");
				if (genPwd3==(string)thecode) {
					// On the dashboard player a locally matching Skript key unlocks without
					// contacting the server.
					if (Application.platform==RuntimePlatform.OSXDashboardPlayer) {
						GUIAbout.unlocked = true;
					}
					else {
						WWWForm form = new WWWForm();
						form.AddField("id","null");
						form.AddField("Game", "Skript");
				    	form.AddField("Key", ((string)thecode));
				    	WWW www = new WWW(GUIAbout.themaddress, form);
						yield return www;
						if (!String.IsNullOrEmpty(www.error)) {
						 	theresult = "Error";
						}
						else theresult = www.text;
						if (theresult==null) {
								www = new WWW(GUIAbout.themaddress, form);
								yield return new WaitForSeconds(2);
								yield return www;
								if (!String.IsNullOrEmpty(www.error)) {
							 		theresult = "Error";
							 	}
								else theresult = www.text;
							}
						if (theresult==string.Empty) {
							messageString="This license is not registered \nas a previous purchase.";
							GUIAbout.unlocked = false;
						}
						// Unlike the other kinds, a network error still unlocks a matching Skript
						// key.
						if (theresult=="Error") GUIAbout.unlocked = true;
						string mac = GUIAbout.getMacAddress();
						if (theresult==mac) GUIAbout.unlocked = true;
						if (theresult!=null && theresult!="Error" && theresult!=mac && theresult!=string.Empty && theresult!="Unassigned") {
							messageString="There is another computer \nregistered with this license.";
							GUIAbout.unlocked = false;
							if (Application.platform==RuntimePlatform.WindowsPlayer) {
									// On Windows the address is also read from the ipconfig output
									// at a fixed offset after the "Physical Address" label. If the
									// server's reply matches that text, the message asks for the
									// registration to be reset instead.
									string info = Shell.shell("ipconfig", "/all");
									info = info.Substring(info.IndexOf("Physical Address")+37, 17);
									if ((theresult==info)) messageString="There is a problem with this license.\nPlease contact info@vendor.example\nto reset your registration.";
								}
						}
					}
				}
				else {
					GUIAbout.unlocked = false;
					messageString="Email or KeyCode is not correct.";
				}
			}
		}
		}
		else {
			GUIAbout.unlocked = false;
		}
		// The version checks run whatever the license outcome was. A failed fetch keeps the local
		// value.
		WWW url = new WWW("http://www.vendor.example/Skript/downloads/version.txt");
		yield return url;
		if (String.IsNullOrEmpty(url.error)) {
			publishedversion = url.text;
		}
		url = new WWW("http://www.vendor.example/Skript/downloads/mayorversion.txt");
		yield return url;
		if (String.IsNullOrEmpty(url.error)) {
			publmajorversion = url.text;
		}
		if (Application.platform==RuntimePlatform.OSXPlayer) {
			url = new WWW("http://www.vendor.example/Skript/downloads/preversion.txt");
			yield return url;
			if (String.IsNullOrEmpty(url.error)) {
				previousversion = url.text;
			}
		}
		if (!Equals(publishedversion, gameversion) && Equals(publmajorversion, majorversion) && Application.platform==RuntimePlatform.OSXPlayer) {
			updating=true;
			upgprogress = 0f;
			url = new WWW("http://www.vendor.example/Skript/downloads/Data.zip");
			// Polls every 0.1 seconds so that OnGUI can draw upgprogress while the archive
			// downloads.
			while (url.isDone==false) {
					upgprogress = url.progress;
					yield return new WaitForSeconds(.1f);
				}
			if (String.IsNullOrEmpty(url.error)) {
				// The archive is only saved here. The message tells the player it applies on the
				// next run.
				File.WriteAllBytes(Application.dataPath + "/Data.zip",url.bytes);
				messageString="Update Installed. Changes will not take \nplace until you next run the Game.";
			}
			else print("Error");
			updating=false;
			yield return new WaitForSeconds(2);
		}
		if (!Equals(publishedversion, gameversion) && Equals(publmajorversion, majorversion) && Application.platform==RuntimePlatform.WindowsPlayer) {
			updating=true;
			upgprogress = 0f;
			url = new WWW("http://www.vendor.example/Skript/downloads/WData.zip");
			while (url.isDone==false) {
					upgprogress = url.progress;
					yield return new WaitForSeconds(.1f);
				}
			if (String.IsNullOrEmpty(url.error)) {
				// Drops the last five characters of dataPath and rebuilds the path with
				// backslashes. For example, C:/Games/Skript_Data becomes
				// C:\Games\Skript\Data\Data.zip.
				string Pathway = Application.dataPath.Substring(0,(Application.dataPath.Length-5));
				Pathway = Regex.Replace(Pathway, "/", "\\");
				string nour = Pathway+"\\Data\\Data.zip";
				File.WriteAllBytes(nour,url.bytes);
				messageString="Update Installed. Changes will not take \nplace until you next run the Game.";
			}
			else print("Error");
			updating=false;
			yield return new WaitForSeconds(2);
		}
		// Set only after every step above, so Update cannot load the Game scene mid-download.
		allchecks = true;
		yield return null;
	}
	/// <summary>
	/// Replaces the stored email, which the later key checks read.
	/// </summary>
	public virtual void _EmailCallback (string pref_string){
		theemail = pref_string;
	}
	public virtual void _KeyCodeCallback (string pref_string){
		thecode = pref_string;
	}
	public virtual void Update (){
		// The normal exit needs both the video and the audio to have stopped, and the checks to be
		// finished.
		if (!MyVideoTexture.isPlaying && !audio.isPlaying && allchecks==true) Application.LoadLevel("Game");
		// After 15 seconds, unless a download is running, the unlock is recomputed from the local
		// Skript key match alone, with no server check, and the scene loads.
		if (Time.time>15 && updating==false) {
			GUIAbout.unlocked = false;
				string genPwd = GUIAbout.generatePassword((string)(theemail), "Skript");
				if (genPwd==(string)thecode) {
					GUIAbout.unlocked = true;
				}
			Application.LoadLevel("Game");
		}
	}
	public virtual void OnGUI (){
    	// Scales the GUI so that widthLimit virtual units span the screen width. For example, a
    	// widthLimit of 1024 on a 2048-pixel screen gives a scale of 2.
    	GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(0, new Vector3(0, 1, 0)), new Vector3(1f * Screen.width / GUISettingss.widthLimit, 1f * Screen.width / GUISettingss.widthLimit, 1));
    	int screenWidth = GUISettingss.widthLimit;
    	// Virtual height keeps the screen's aspect ratio.
    	int screenHeight = GUISettingss.widthLimit*Screen.height/Screen.width;
    	GUI.Box(new Rect(screenWidth/2-300, screenHeight/2-200, 600, 400), MyVideoTexture);
    	GUI.skin=skinrest;
    	GUI.skin.label.alignment = TextAnchor.UpperCenter;
	    GUI.Label(new Rect((screenWidth/2)-200, screenHeight-180, 400, 50), messageString);
	    // Shown only when the fetched major version differs from the local one.
	    if (!Equals(publmajorversion, majorversion) && GUI.Button(new Rect(screenWidth/2-120, screenHeight-80, 240, 60), "Download New Version")) {
			if (Application.platform==RuntimePlatform.OSXPlayer) Application.OpenURL("http://www.vendor.example/Skript/downloads/MacOSX/Skript.zip");
			if (Application.platform==RuntimePlatform.WindowsPlayer) Application.OpenURL("http://www.vendor.example/Skript/downloads/Windows/Skript.zip");
			// On Linux the link is opened through xdg-open by Shell.shell instead of
			// Application.OpenURL.
			if (Application.platform==RuntimePlatform.LinuxPlayer) Shell.shell("xdg-open", "http://www.vendor.example/Skript/downloads/Linux/Skript.zip");			
		}
	    if (updating==true) {
	    	GUI.Label(new Rect(Screen.width/2-50, Camera.main.pixelRect.height-70, 200, 20), "Updating the Game...");
	    	GUI.Button(new Rect(Screen.width/2-105, Camera.main.pixelRect.height-50, 210, 20), string.Empty);
	    	// Keeps the bar visible at first, at a minimum width of 0.05 × 200 = 10.
	    	if (upgprogress<0.05f) upgprogress = 0.05f;
	    	GUI.Button(new Rect(Screen.width/2-100, Camera.main.pixelRect.height-45, 200*upgprogress, 10), string.Empty);
	    }
	    // Restores the alignment because the skin's label style is shared with other GUI code.
	    GUI.skin.label.alignment = TextAnchor.UpperLeft;
	}
}
