// Stand-in for the rest of UnityEngine that the game's scripts call: values (Vector3, Color,
// Color32, Quaternion), the player's services (Time, Input, Debug, Application, Physics,
// PlayerPrefs, Resources, Random), the web (WWW, WWWForm) and the Android side (AndroidJavaClass).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			float distance = delta.magnitude;
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + delta * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>A colour in bytes of 0 to 255, converted to and from Color as the engine does.</summary>
	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		static byte ToByte(float v)
		{
			return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);
		}

		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
		internal static float unscaledDeltaTime;
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>A tap is one touch in phase Began for one frame; a key is down for one frame.</summary>
	public static class Input
	{
		internal static bool touched;
		internal static KeyCode? key;

		public static int touchCount
		{
			get { return touched ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			return new Touch { phase = TouchPhase.Began };
		}

		public static bool GetKeyDown(KeyCode k)
		{
			return key == k;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static event Action quitting;

		/// <summary>Under XDG_DATA_HOME, else the home folder's .local/share.</summary>
		public static string persistentDataPath
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
				if (string.IsNullOrEmpty(root))
					root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
				return Path.Combine(root, "badminton");
			}
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitting?.Invoke();
		}

		/// <summary>Nothing is rendered here, so the shot is an empty file at the path the game shares.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
		}
	}

	/// <summary>Kept in memory and written to a file under Application.persistentDataPath on Save.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, JsonElement> prefs;

		static string file
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, JsonElement> Prefs()
		{
			if (prefs == null)
				prefs = File.Exists(file)
					? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
					: new Dictionary<string, JsonElement>();
			return prefs;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Prefs().TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Prefs().TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs()[key] = JsonSerializer.SerializeToElement(value);
		}

		public static void SetString(string key, string value)
		{
			Prefs()[key] = JsonSerializer.SerializeToElement(value);
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(Prefs()));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object
	{
	}

	/// <summary>Prefabs the scene registers, and TextAssets from the Resources folder beside the build.</summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			registered[path] = asset;
		}

		public static Object Load(string path)
		{
			if (registered.TryGetValue(path, out Object asset))
				return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			string file = Directory.Exists(folder)
				? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name)
				: null;
			return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WWWForm
	{
		internal List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));
		}
	}

	/// <summary>
	/// Posts the form at once, through the proxy that http_proxy names, read at each request.
	/// With no proxy set it fails as a device with no network: nothing is sent to the address
	/// written in the code.
	/// </summary>
	public class WWW
	{
		public string text = string.Empty;
		public string error;
		public Texture texture;

		public WWW(string url, WWWForm form)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			if (string.IsNullOrEmpty(proxy))
			{
				error = "Could not resolve host: no network";
				return;
			}
			try
			{
				using (HttpClientHandler handler = new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true })
				using (HttpClient client = new HttpClient(handler))
				{
					HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
					request.Content = new StringContent(string.Join("&", form.fields), Encoding.UTF8, "application/x-www-form-urlencoded");
					HttpResponseMessage response = client.Send(request);
					text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
					if (response.IsSuccessStatusCode)
						texture = new Texture();
					else
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	/// <summary>
	/// The device side: each call is printed. getMacAddress is answered with this machine's MAC
	/// and buyProduct with onIapFailed (billing answers unpaid), both as a message to the object
	/// GameMgr on a later frame.
	/// </summary>
	public class AndroidJavaClass : IDisposable
	{
		string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		// No Java reference is held on this side.
		public void Dispose()
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "getMacAddress")
				Engine.SendLater("GameMgr", "onReturnMacAddress", MacAddress());
			else if (methodName == "buyProduct")
				Engine.SendLater("GameMgr", "onIapFailed", args[0].ToString());
		}

		static string MacAddress()
		{
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
				if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && bytes.Length == 6)
					return string.Join(":", bytes.Select(b => b.ToString("x2")));
			}
			return string.Empty;
		}
	}
}
