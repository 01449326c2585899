// Stand-in for the rest of the Unity engine that the scripts call: values, time, input, sound,
// resources, scenes, stored preferences, the web request and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 way = target - current;
			float distance = way.magnitude;
			return distance <= maxDistanceDelta ? target : current + way / distance * maxDistanceDelta;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		/// <summary>Degrees about z, then x, then y, as Unity turns them.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}
		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360, s = Math.Sin(half);
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(half));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum KeyCode { Escape, P, X }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Plays nothing here: it marks isPlaying and prints the clip's name with
		/// AudioListener.volume, ignoring this source's volume, where Unity outputs the sound.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + (clip ? clip.name : "none") + " volume " + AudioListener.volume);
		}
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	/// <summary>A one-second burst: stopped once that much game time has passed since Play.</summary>
	public class ParticleSystem : Component
	{
		double _playedAt = double.MinValue;
		public void Play() { _playedAt = Engine.now; }
		public bool isStopped { get { return Engine.now - _playedAt >= 1; } }
	}

	public class BoxCollider2D : Behaviour { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/30 s, unlike Unity, where it is the time the last frame took.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
	}

	public static class Random
	{
		static System.Random _random = new System.Random();
		public static void InitState(int seed) { _random = new System.Random(seed); }
		public static int Range(int min, int max) { return _random.Next(min, max); }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>
		/// True only for keys the host added, for one frame, where Unity reads the keyboard.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
		public static bool fullScreen;
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Looks in the host's asset table instead of a Resources folder; a missing path gives
		/// null, as in Unity.
		/// </summary>
		public static Object Load(string path) { return Engine.assets.TryGetValue(path, out Object asset) ? asset : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class SystemInfo
	{
		/// <summary>Made once per data folder and kept there.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device");
				if (!File.Exists(file))
					File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}
	}

	public static class Application
	{
		public static string bundleIdentifier;
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "blocks");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Only sets the flag that ends the host's command loop.
		/// </summary>
		public static void Quit() { Engine.quit = true; }

		/// <summary>No renderer here: writes a blank PNG of the screen's size.</summary>
		public static void CaptureScreenshot(string filename)
		{
			// The file is written at once, where Unity writes it after the frame has rendered.
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
				z.Write(new byte[(Screen.width * 3 + 1) * Screen.height]);
			using (BinaryWriter png = new BinaryWriter(File.Create(filename)))
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(png, "IHDR", BigEndian(Screen.width).Concat(BigEndian(Screen.height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
				Chunk(png, "IDAT", pixels.ToArray());
				Chunk(png, "IEND", new byte[0]);
			}
		}

		static byte[] BigEndian(int value) { return BitConverter.GetBytes(value).Reverse().ToArray(); }

		static void Chunk(BinaryWriter png, string type, byte[] data)
		{
			byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
			}
			png.Write(BigEndian(data.Length));
			png.Write(body);
			png.Write(BigEndian((int)~crc));
		}
	}

	/// <summary>Kept as JSON in a file under Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> _prefs;

		static Dictionary<string, JsonElement> Prefs
		{
			get
			{
				if (_prefs == null)
					_prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				return _prefs;
			}
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		/// <summary>
		/// Each change goes to disk straight away, where Unity writes on Save or on quit.
		/// </summary>
		static void Set(string key, object value)
		{
			Prefs[key] = JsonSerializer.SerializeToElement(value);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? Prefs[key].GetInt32() : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Prefs[key].GetString() : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	/// <summary>A real HTTP GET (HttpClient honours http_proxy). Every request ends within the frame that made it.</summary>
	public class WWW
	{
		static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<Task> _pending = new List<Task>();
		readonly Task _request;
		public string text, error;

		public WWW(string url)
		{
			_request = Get(url);
			_pending.Add(_request);
		}

		async Task Get(string url)
		{
			try
			{
				HttpResponseMessage answer = await _http.GetAsync(url);
				text = await answer.Content.ReadAsStringAsync();
				if (!answer.IsSuccessStatusCode)
					error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone { get { return _request.IsCompleted; } }

		internal static void Finish()
		{
			Task.WaitAll(_pending.ToArray());
			_pending.Clear();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Takes effect after the current frame.</summary>
		public static void LoadScene(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }
	}
}
