// Stand-in for Unity's application services: levels, the log, PlayerPrefs kept in a file in the folder
// that the host names, and WWW, which makes real requests (file:// from disk) and sets error on a failure
// or a non-2xx answer. A request is made when the WWW is created, so it is done in no simulated time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, IPhonePlayer, Android, LinuxPlayer }

	public static class Application {
		public static readonly string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");

		public static RuntimePlatform platform {
			// This stub always reports LinuxPlayer, whatever the host is, whereas Unity reports
			// the platform it runs on.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static string persistentDataPath {
			get { return PlayerPrefs.folder; }
		}

		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}

		public static void OpenURL(string url) {
			// This only logs the URL, whereas Unity opens it in the browser.
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}
	}

	public static class PlayerPrefs {
		public static string folder = ".";
		static Dictionary<string, string> values;

		static string FileName {
			get { return Path.Combine(folder, "prefs"); }
		}

		static string Get(string key) {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (File.Exists(FileName))
					foreach (string line in File.ReadAllLines(FileName)) {
						string[] pair = line.Split('\t');
						values[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
					}
			}
			return values.TryGetValue(key, out string value) ? value : null;
		}

		static void Set(string key, string value) {
			Get(key);
			values[key] = value;
		}

		public static int GetInt(string key, int defaultValue) {
			string value = Get(key);
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue) {
			string value = Get(key);
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue) {
			return Get(key) ?? defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value) {
			Set(key, value);
		}

		public static void Save() {
			if (values == null) return;
			Directory.CreateDirectory(folder);
			StringBuilder lines = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(pair.Value)).Append('\n');
			File.WriteAllText(FileName, lines.ToString());
		}
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string url;
		public readonly string error;
		public readonly byte[] bytes = new byte[0];

		public WWW(string url) : this(url, null) {
		}

		public WWW(string url, WWWForm form) {
			this.url = url;
			try {
				if (url.StartsWith("file://")) {
					bytes = File.ReadAllBytes(url.Substring("file://".Length));
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
				using (HttpResponseMessage response = client.Send(request)) {
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					else bytes = response.Content.ReadAsByteArrayAsync().Result;
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public bool isDone {
			get { return true; }
		}

		public float progress {
			get { return 1; }
		}

		public string text {
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) {
			// All three arguments and the downloaded bytes are ignored here: the clip is blank
			// with length 0, so it plays for no time, whereas Unity decodes the audio.
			return new AudioClip { name = Path.GetFileName(url) };
		}
	}
}
