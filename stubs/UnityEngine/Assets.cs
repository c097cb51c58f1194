// Stand-in for Unity's assets, renderers and sound: there is no sound or video device, so what would
// play is logged as a line; a clip or movie plays for its length in simulated seconds (blank ones: none).
using System.Text;

namespace UnityEngine {
	public class Material {
		public Color color = Color.white;

		public void SetColor(string propertyName, Color value) {
			color = value;
		}
	}

	public class Renderer : Component {
		public Material material = new Material();

		internal override Component CopyFor(GameObject owner) {
			Renderer copy = (Renderer)base.CopyFor(owner);
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class MovieTexture : Texture {
		public bool loop;
		public float duration;
		float startedAt = float.NegativeInfinity;

		public bool isPlaying {
			get { return (loop && startedAt >= 0) || Time.time < startedAt + duration; }
		}

		public void Play() {
			if (isPlaying) return;
			startedAt = Time.time;
			Debug.Log("Movie: " + name);
		}
	}

	public class TextAsset : Object {
		public readonly byte[] bytes;

		public TextAsset(string name, byte[] bytes) {
			this.name = name;
			this.bytes = bytes;
		}

		public string text {
			get { return Encoding.UTF8.GetString(bytes); }
		}
	}

	public static class Resources {
		public static void UnloadUnusedAssets() {
		}
	}

	public enum AudioType { MPEG, OGGVORBIS }

	public class AudioClip : Object {
		public float length;
		/// <summary>
		/// This is always true in the stub, since there is no loading to wait for.
		/// </summary>
		public bool isReadyToPlay = true;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		float startedAt = float.NegativeInfinity;

		public bool isPlaying {
			get { return clip != null && Time.time < startedAt + clip.length; }
		}

		public void Play() {
			if (clip == null) return;
			startedAt = Time.time;
			Debug.Log("Sound: " + gameObject.name + " plays " + clip.name + " at volume " + volume);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Debug.Log("Sound: " + clip.name + " at volume " + volume);
		}
	}
}
