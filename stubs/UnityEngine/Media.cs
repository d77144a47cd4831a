// Stand-in for the game engine's assets and media (UnityEngine): clips and audio sources that keep
// their state without a sound device, sprites, textures, shaders, particles, lights, and WWW /
// WWWForm doing real HTTP.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public enum AudioRolloffMode { Linear }

	public class AudioSource : Behaviour
	{
		float _volume = 1f, delay;
		public AudioClip clip;
		public float pitch = 1f, panStereo, spatialBlend, maxDistance = 500f, dopplerLevel = 1f, time;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }

		public float volume
		{
			get { return _volume; }
			set { _volume = Mathf.Clamp01(value); }
		}

		public void Play() => PlayDelayed(0f);

		public void PlayDelayed(float d)
		{
			delay = d;
			time = 0f;
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}

		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			if (delay > 0f)
			{
				delay -= dt;
				return;
			}
			time += dt * pitch;
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else Stop();
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture?.name };
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class Animator : Behaviour { }

	public class Light : Behaviour
	{
		public float range = 10f;
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string field, string value) => fields.Add(new KeyValuePair<string, string>(field, value));
		public void AddField(string field, int value) => AddField(field, value.ToString());
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		byte[] bytes = new byte[0];
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public string text => System.Text.Encoding.UTF8.GetString(bytes);

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			if (!EngineHost.Online)
			{
				error = "Cannot resolve destination host";
				isDone = true;
				return;
			}
			HttpRequestMessage msg = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (form != null) msg.Content = new FormUrlEncodedContent(form.fields);
			// The request completes before the next line of the script runs: frames here are simulated,
			// so an answer that came in real time would miss the script's frame-counted wait.
			try
			{
				HttpResponseMessage r = client.Send(msg);
				bytes = r.Content.ReadAsByteArrayAsync().Result;
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
			isDone = true;
		}

		// A PNG's size is read from its header; other data gives the engine's 8x8 placeholder.
		public Texture2D texture
		{
			get
			{
				bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				return png ? new Texture2D(Be(16), Be(20)) : new Texture2D(8, 8);
			}
		}

		int Be(int i) => bytes[i] << 24 | bytes[i + 1] << 16 | bytes[i + 2] << 8 | bytes[i + 3];

		public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");

		public void Dispose() { }
	}
}

namespace UnityEngine.Networking
{
	// The scripts name this namespace (using directive) and use none of its types.
	internal static class NamespaceMarker { }
}
