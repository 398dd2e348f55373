// Stand-in for the game engine's services (Time, Input, Screen, Application, Debug, Resources,
// PlayerPrefs, WWW) and assets. Renderer, audio, particles, animation and GUI are plain: they only
// record what they are asked. Not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame time that the host gives to PlayerLoop.Frame.</summary>
		public static float deltaTime { get; internal set; }

		internal static float time;
	}

	public static class Input
	{
		internal static List<KeyCode> s_listKeysDown = new List<KeyCode>();

		/// <summary>Host side: the key counts as pressed during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			s_listKeysDown.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_listKeysDown.Contains(key);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Unlike Unity, where Screen.width and height are read-only and give the real display
		/// size, these are plain fields set to 1024×600 that tests may overwrite.
		/// </summary>
		public static int width = 1024;
		public static int height = 600;
	}

	public static class Application
	{
		public static List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				string sName = (culture.IsNeutralCulture ? culture : culture.Parent).EnglishName;
				return Enum.TryParse(sName, out SystemLanguage lang) ? lang : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url)
		{
			// Only records and prints the URL; Unity's OpenURL hands it to the system to open.
			openedURLs.Add(url);
			Console.WriteLine("[open URL] " + url);
		}

		public static void Quit()
		{
			// Only sets a flag and prints; Unity's Quit closes the player.
			quitRequested = true;
			Console.WriteLine("[quit]");
		}
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message, Object context = null)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message, Object context = null)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception, Object context = null)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}

	public static class Resources
	{
		/// <summary>The game's Resources folder, copied beside the build output.</summary>
		static readonly string s_folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Reads the file at path with any ending; null when there is none.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string sDir = Path.Combine(s_folder, Path.GetDirectoryName(path));
			string sFile = Directory.Exists(sDir) ? Directory.GetFiles(sDir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			if (sFile == null)
			{
				return null;
			}
			byte[] bytes = File.ReadAllBytes(sFile);
			Object result = null;
			// Only TextAsset and Sprite are built from the file, so any other T gives null here.
			// Unity's Resources.Load returns assets of any type.
			if (typeof(T) == typeof(TextAsset))
			{
				result = new TextAsset { bytes = bytes };
			}
			else if (typeof(T) == typeof(Sprite))
			{
				Texture2D tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
				if (tex.LoadImage(bytes))
				{
					result = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				}
			}
			if (result != null)
			{
				result.name = Path.GetFileName(path);
			}
			return result as T;
		}
	}

	/// <summary>Keeps values in a file in a folder that is a setting (tests use a temporary one).</summary>
	public static class PlayerPrefs
	{
		static string s_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".maths-game");
		static Dictionary<string, string> s_values;

		public static string folder
		{
			get { return s_folder; }
			set { s_folder = value; s_values = null; }
		}

		static string FilePath { get { return Path.Combine(s_folder, "playerprefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return s_values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string s) ? s : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			Directory.CreateDirectory(s_folder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	/// <summary>A real HTTP GET (HttpClient, so the machine's proxy setting applies).</summary>
	public class WWW : IDisposable
	{
		readonly HttpClient m_client = new HttpClient();
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;

		public WWW(string url)
		{
			m_task = Fetch(url);
		}

		async Task Fetch(string url)
		{
			try
			{
				HttpResponseMessage response = await m_client.GetAsync(url);
				byte[] bytes = await response.Content.ReadAsByteArrayAsync();
				if (response.IsSuccessStatusCode)
				{
					m_bytes = bytes;
				}
				else
				{
					m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception ex)
			{
				m_error = ex.Message;
			}
		}

		public bool isDone { get { return m_task.IsCompleted; } }

		public string error { get { return isDone ? m_error : null; } }

		public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }

		public int bytesDownloaded { get { return bytes.Length; } }

		public void Dispose()
		{
			m_client.Dispose();
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
		public FilterMode filterMode;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			// Format and mipChain are ignored; only the size is kept.
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes the size from a PNG header; false for anything else.</summary>
		public bool LoadImage(byte[] data)
		{
			// No pixel data is kept. Unity's LoadImage also takes JPG data and decodes the image.
			byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature))
			{
				return false;
			}
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { name = texture.name };
		}
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip lastClipPlayed;

		public void PlayOneShot(AudioClip clip)
		{
			lastClipPlayed = clip;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true)
		{
			isPlaying = true;
		}

		public void Stop(bool withChildren = true)
		{
			isPlaying = false;
		}

		/// <summary>
		/// Empty, and IsAlive just mirrors isPlaying. Unity's Clear removes the live particles, and
		/// its IsAlive reports whether any remain.
		/// </summary>
		public void Clear(bool withChildren = true)
		{
		}

		public bool IsAlive(bool withChildren = true)
		{
			return isPlaying;
		}
	}

	public class Animator : Behaviour
	{
		public string lastStatePlayed;

		public void Play(string stateName)
		{
			lastStatePlayed = stateName;
		}
	}

	public class Camera : Behaviour
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public static class GUI
	{
		/// <summary>The labels drawn in the latest frames, newest last.</summary>
		public static List<string> labelsDrawn = new List<string>();

		public static void Label(Rect position, string text)
		{
			labelsDrawn.Add(text);
		}
	}
}
