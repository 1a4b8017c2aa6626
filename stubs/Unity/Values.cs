// Stand-in for the Unity engine's value types and static services: real value code, nothing drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 back => new Vector3(0, 0, -1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		/// <summary>
		/// Only the given angles are kept, as given: Euler(0, 0, -90).eulerAngles reads back (0, 0,
		/// -90), where Unity gives (0, 0, 270).
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
		public static Quaternion Euler(Vector3 e) => new Quaternion { eulerAngles = e };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color magenta => new Color(1, 0, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
		public static Color operator -(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Mathf
	{
		public static int Abs(int v) => Math.Abs(v);
		public static float Abs(float v) => Math.Abs(v);
		public static float Atan(float v) => (float)Math.Atan(v);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		/// <summary>Rounds half to even, as Unity does.</summary>
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		/// <summary>
		/// NextDouble is below 1, so max itself is never returned here, while Unity's float Range
		/// can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Output.WriteLine(message);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>Clears every object at the end of the frame and has the player load the scene again.</summary>
		public static void LoadLevel(int index) => Engine.LoadLevel();
	}

	/// <summary>The mouse: a press happens only when the player's `tap` command asks for one.</summary>
	public static class Input
	{
		static bool queued, held, down, up;
		public static Vector3 mousePosition;
		public static void Tap() => queued = true;
		internal static void BeginFrame()
		{
			down = up = false;
			if (held) { held = false; up = true; }
			else if (queued) { queued = false; held = down = true; }
		}
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key) => GetString(key, string.Empty);
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public class TextAsset : Object
	{
		public string text;
		public override string ToString() => text;
	}

	public class Sprite : Object { }

	/// <summary>Nothing is heard: a source keeps its clip and never plays.</summary>
	public class AudioClip : Object { }
	public class AudioSource : Behaviour { public AudioClip clip; public bool isPlaying; public void Play() { } }

	public static class Resources
	{
		/// <summary>Resources/&lt;path&gt;.txt beside the program as a TextAsset; a missing sprite is a blank placeholder.</summary>
		public static Object Load(string path) => Load(path, typeof(TextAsset));
		public static Object Load(string path, Type type)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			return type == typeof(Sprite) ? new Sprite { name = path } : null;
		}
	}

	/// <summary>NGUI's UI camera, orthographic of size 1 and centred on the world's origin: a screen point, counted in
	/// pixels from the screen's centre, spans 2 world units over pixelHeight pixels.</summary>
	public class Camera : Behaviour
	{
		public int pixelHeight = 2;
		public Vector3 ScreenToWorldPoint(Vector3 p) => p * (2f / pixelHeight);
		public Vector3 WorldToScreenPoint(Vector3 p) => p / (2f / pixelHeight);
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public class RectTransform : Transform { }
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		RectTransform rect;
		public Sprite sprite;
		public RectTransform rectTransform => rect ??= new RectTransform();
		/// <summary>
		/// Empty here, so the image keeps its size; Unity's SetNativeSize sizes the RectTransform
		/// to the sprite.
		/// </summary>
		public void SetNativeSize() { }
	}
}
