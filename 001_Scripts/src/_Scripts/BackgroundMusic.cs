using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BackgroundMusic : MonoBehaviour
{
	string song;
	float tduration;
	string status;
	UnityScript.Lang.Array playedSongs;
	WWW www;
	string songfilename;
	string songspath;
	string separator;
	bool offline;
	string songs;
	string theurl;
	string ext;
	string audioURL;
	string songsURL;
	string gameName;

	public BackgroundMusic()
	{
		status = string.Empty;
		playedSongs = new UnityScript.Lang.Array();
		songs = string.Empty;
		ext = ".ogg";
		//A FILE THAT CONTAINS THE CURRENT URL TO THOSE AUDIO FILES
		audioURL = "http://www.baknogames.example/audio/skripturl.txt";
		//A FILE THAT CONTAINS ALL THE SONGS IN THE LIST
		songsURL = "http://www.baknogames.example/audio/skriptsongs.txt";
		//CHANGE THIS TO THE APPLICATION NAME
		gameName = "Skript";
	}

	public virtual void Awake()
	{
		// WITHOUT THIS THE OBJECT, AND SO THE MUSIC, WOULD BE DESTROYED ON EVERY SCENE LOAD.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void Start()
	{
		//SET THE MUSIC LOCATION ACCORDING TO EACH PLATFORM
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			songspath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Library/Application Support/" + "quabeTix Games/" + gameName + "/Songs";

			if (!Directory.Exists(songspath))
				Directory.CreateDirectory(songspath);
		}
	
		offline = false;
		// THE WINDOWS BRANCH BELOW SWITCHES THIS TO A BACKSLASH; EVERY FILE PATH IN THIS CLASS IS
		// BUILT WITH SEPARATOR.
		separator = "/";

		if (Application.platform == RuntimePlatform.OSXPlayer)
		{
			songspath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Library/Application Support/" + "quabeTix Games/" + gameName + "/Songs";

			if (!Directory.Exists(songspath))
				Directory.CreateDirectory(songspath);
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			songspath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Library/Caches") + "/" + gameName + "/Songs";

			if (!Directory.Exists(songspath))
				Directory.CreateDirectory(songspath);
		}
	
		if (Application.platform == RuntimePlatform.Android)
		{
			songspath = Application.persistentDataPath + "/Songs";

			if (!Directory.Exists(songspath))
				Directory.CreateDirectory(songspath);
		}

		if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			string temp = Application.dataPath;
			temp = temp.Replace("/", "\\");
			songspath = temp + "\\Songs";
			separator = "\\";
			// CREATEDIRECTORY DOES NOTHING WHEN THE FOLDER ALREADY EXISTS, SO NO EXISTS CHECK IS
			// NEEDED HERE.
			Directory.CreateDirectory(songspath);
			File.SetAttributes(songspath, File.GetAttributes(songspath) | FileAttributes.Hidden);
		}

		if (Application.platform == RuntimePlatform.LinuxPlayer)
		{
			songspath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Library/Application Support/" + "quabeTix Games/" + gameName + "/Songs";

			if (!Directory.Exists(songspath))
				Directory.CreateDirectory(songspath);
		}


		StartCoroutine_Auto(PlaySongs());
	}

	public virtual IEnumerator PlaySongs()
	{
		// NOTHING IS LOADED WHILE THE SPLASH SCENE IS SHOWING.
		while (Application.loadedLevelName == "Splash")
			yield return new WaitForSeconds(1 * Time.timeScale);

		StartCoroutine_Auto(GetSongsInfo());

		float startTime = Time.time;

		// THE LIST DOWNLOAD GETS UP TO TEN SECONDS, SCALED BY TIMESCALE. A FAILURE OR A TIMEOUT
		// SWITCHES TO THE SAVED LIST AND THE SAVED SONGS.
		while (status == string.Empty && Time.time - startTime < 10 * Time.timeScale)
			yield return null;
	
		if (status == "failed" || (!(Time.time - startTime < 10 * Time.timeScale)))
			offline = true;

		StartCoroutine_Auto(GetNewSong());

		// GETNEWSONG CLEARS STATUS FIRST, SO THIS WAITS UNTIL IT REPORTS A RESULT.
		while (status == string.Empty)
			yield return null;

		if (status == "failed")
			yield break;
	
		while (true)
		{
			// "PLAYING" KEEPS A SONG FROM STARTING AGAIN UNTIL THE NEXT GETNEWSONG SETS
			// "DOWNLOADING". AT ZERO VOLUME THE LOOP KEEPS CHECKING EVERY THREE SECONDS.
			if (song != string.Empty && audio.clip.isReadyToPlay && status == "downloading")
			{
				yield return new WaitForSeconds(3 * Time.timeScale);
		
				if (GUISettingss.volumeBG > 0)
				{
					audio.Play();
					status = "playing";
			
					// WAITS FOR THE DURATION GIVEN IN THE LIST, NOT THE LENGTH OF THE CLIP.
					yield return new WaitForSeconds(tduration * Time.timeScale);

					StartCoroutine_Auto(GetNewSong());
				}
			}
	
			yield return null;
		}
	}

	public virtual void Update()
	{
		// THE VOLUME FOLLOWS THE SETTING LIVE ONLY IN THE SETTINGS SCENE.
		if (Application.loadedLevelName == "Settings")
			audio.volume = GUISettingss.volumeBG;
	}

	public virtual IEnumerator GetSongsInfo()
	{
		song = string.Empty;
		songfilename = string.Empty;
		tduration = 0;

		//GET THE FILE THAT CONTAINS THE URL TO THE MUSIC
		WWW urlsongs = new WWW(audioURL);

		yield return urlsongs;
	
		if (!string.IsNullOrEmpty(urlsongs.error))
		{
			status = "failed";
			yield break;
		}

		// THIS TEXT IS USED AS A PREFIX: THE SONG FILE NAME IS APPENDED TO IT UNCHANGED.
		theurl = urlsongs.text;

		//GET THE FILE THAT CONTAINS THE MUSIC LIST
		WWW getsongs = new WWW(songsURL);

		yield return getsongs;
	
		if (!string.IsNullOrEmpty(getsongs.error))
		{
			status = "failed";
			yield break;
		}
	
		songs = getsongs.text;

		//SAVE THE FILE
		File.WriteAllBytes(songspath + separator + "songs.txt", getsongs.bytes);

		if (songs != string.Empty)
			status = "loaded";
		else
			status = "failed";
	}

	public virtual IEnumerator GetNewSong()
	{
		status = string.Empty;
	
		if (offline)
		{
			if (File.Exists(songspath + separator + "songs.txt"))
			{
				www = new WWW("file://" + songspath + separator + "songs.txt");
			
				yield return www;
			
				songs = www.text;
			
				// OFFLINE, A FOLDER WITH FEWER THAN THREE FILES COUNTS AS HAVING NOTHING TO PLAY.
				if (Directory.GetFiles(songspath).Length < 3)
				{
					status = "failed";
					yield break;
				}
			}
			else
			{
				status = "failed";
				yield break;
			}
		}
	
		//GET THE LINES FROM THE FILE THAT CONTAIN THE MUSIC INFORMATION
		string[] songLines = songs.Split("\n"[0]);
		//START THE LIST OVER ONCE EVERY SONG THAT CAN BE PLAYED HAS BEEN PLAYED
		if (!Array.Exists(songLines, playable))
		{
			playedSongs.Clear();

			// IF NOTHING IS PLAYABLE EVEN AFTER CLEARING, THE LIST HAS NO PLAYABLE LINE AND THE
			// LOOP BELOW WOULD NEVER END.
			if (!Array.Exists(songLines, playable))
			{
				status = "failed";
				yield break;
			}
		}

		//CHOOSE A RANDOM LINE
		string songLine = songLines[UnityEngine.Random.Range(0, songLines.Length)];
		//GET THE LINE INFORMATION
		string[] songParts = songLine.Split(","[0]);
		string songName = songParts[0].Replace(" ", string.Empty);
		songfilename = songName + ext;
		
		// THIS LOOP ENDS BECAUSE A PLAYABLE LINE IS KNOWN TO EXIST. IT TRIES ONE LINE PER FRAME.
		while (!playable(songLine))
		{
			songLine = songLines[UnityEngine.Random.Range(0, songLines.Length)];
			songParts = songLine.Split(","[0]);
			songName = songParts[0].Replace(" ", string.Empty);
			songfilename = songName + ext;
			yield return null;
		}

		playedSongs.Add(songLine);
	
		// ONCE AS MANY LINES HAVE BEEN PLAYED AS THE LIST HOLDS, A NEW ROUND BEGINS.
		if (songLines.Length == playedSongs.length)
			playedSongs.Clear();

		song = songParts[0];
	
		//SET THE SONG DURATION ACCORDING TO THE FILE INFORMATION
		if (songParts.Length < 3)
			yield break;

		tduration = UnityScript.Lang.UnityBuiltins.parseInt(songParts[2]);

		//DOWNLOAD THE FILE IF IT NOT EXITS ON THE LOCAL SYSTEM
		if (!File.Exists(songspath + separator + songfilename))
		{
			www = new WWW(theurl + songfilename);
		
			yield return www;

			StartCoroutine_Auto(SaveSong());
		}
		else
		{
			www = new WWW("file://" + songspath + separator + songfilename);
		
			yield return www;

			//DECRYPT THE FILE
			byte[] bytes = www.bytes;
		
			// SAVED SONGS ARE STORED WITH EVERY BYTE INVERTED. INVERTING AGAIN RESTORES THEM: 0x4F
			// BECOMES 0xB0 AND THEN 0x4F AGAIN.
			for (int index = 0; index < bytes.Length; index++)
				bytes[index] = (byte)~bytes[index];
		
			//WRITE THE DECRYPTED FILE TO A TEMPORARY FILE
			File.WriteAllBytes(songspath + separator + "Temp" + ext, bytes);
		
			//LOAD THE DECRYPTED FILE
			www = new WWW("file://" + songspath + separator + "Temp" + ext);

			yield return www;

			File.Delete(songspath + separator + "Temp" + ext);
		}
	
		//SET THE AUDIO CLIP ACCORDING TO THE FILE TYPE
		if (ext == ".mp3")
			audio.clip = www.GetAudioClip(false, true, AudioType.MPEG);
		else if (ext == ".ogg")
			audio.clip = www.GetAudioClip(false, true, AudioType.OGGVORBIS);
		else
			yield break;
	
		audio.volume = GUISettingss.volumeBG;
		status = "downloading";
	}

	/// <summary>
	/// COMPARES WHOLE LINES, SO TWO IDENTICAL LINES COUNT AS ONE SONG.
	/// </summary>
	public virtual bool played(object songnumber)
	{
		bool _played = false;
	
		for (int i = 0; i < playedSongs.length; i++)
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(playedSongs[i], songnumber))
				_played = true;
	
		return _played;
	}

	//A LINE CAN BE PLAYED IF IT WAS NOT PLAYED YET, HAS ALL ITS INFORMATION AND, OFFLINE, ITS SONG IS SAVED
	public virtual bool playable(string songLine)
	{
		string[] songParts = songLine.Split(","[0]);

		return !played(songLine) && songParts.Length >= 3 && !(offline && !File.Exists(songspath + separator + songParts[0].Replace(" ", string.Empty) + ext));
	}

	/// <summary>
	/// WAITS FOR THE DOWNLOAD STARTED IN GETNEWSONG AND SAVES IT INVERTED, WHICH THE LOCAL BRANCH
	/// THERE UNDOES. NOTHING IS WRITTEN IF THE DOWNLOAD FAILED.
	/// </summary>
	public virtual IEnumerator SaveSong()
	{
		while (!www.isDone)
			yield return new WaitForSeconds(0.5f * Time.timeScale);

		byte[] bytes = www.bytes;

		for (int index = 0; index < bytes.Length; index++)
			bytes[index] = (byte)~bytes[index];

		if (string.IsNullOrEmpty(www.error))
			File.WriteAllBytes(songspath + separator + songfilename, bytes);
		else
			Debug.Log("Error");
	}
}
