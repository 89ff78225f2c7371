// Stand-in for the Unity engine (UnityEngine): value types, Time, Random, Debug, assets and
// the renderer/audio components the game touches. Nothing is drawn or heard here.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Value types, Time, Random and the asset and component classes hold only what the game reads
	/// back. Quaternion keeps Euler angles rather than a true rotation. Textures keep raw bytes.
	/// Renderers and audio sources store fields without drawing or playing anything.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).x * (a - b).x + (a - b).y * (a - b).y < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector2 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	/// <summary>Kept as Euler angles; enough for the local rotations the game tweens.</summary>
	public struct Quaternion
	{
		Vector3 euler;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 e) { return new Quaternion { euler = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)) }; }
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
		public Vector3 eulerAngles { get { return euler; } set { this = Euler(value); } }
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
		public static bool operator ==(Quaternion a, Quaternion b) { return a.euler == b.euler; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion q && this == q; }
		public override int GetHashCode() { return euler.GetHashCode(); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static bool operator ==(Color x, Color y) { return Math.Abs(x.r - y.r) + Math.Abs(x.g - y.g) + Math.Abs(x.b - y.b) + Math.Abs(x.a - y.a) < 1e-4f; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>Upper bound excluded, as in Unity's int version.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>Upper bound included, as in Unity's float version.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public partial class Texture : Object
	{
		public int width, height;
	}

	public partial class Texture2D : Texture
	{
		public byte[] bytes;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>Keeps the bytes and reads the size from a PNG header.</summary>
		public bool LoadImage(byte[] data)
		{
			bytes = data;
			// Only a PNG header sets the size and returns true; a JPG keeps the size given to the
			// constructor and returns false, where Unity decodes both formats.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot argument is dropped, where Unity's sprite keeps it.
			return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
		}
	}

	public partial class TextAsset : Object
	{
		public string text { get; }
		public byte[] bytes { get; }
		public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }
		public TextAsset(byte[] bytes) { this.bytes = bytes; text = System.Text.Encoding.UTF8.GetString(bytes); }
		public override string ToString() { return text; }
	}

	public partial class AudioClip : Object
	{
		public float length;
	}

	public class Material : Object { }

	public partial class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>Keeps what it was told to play; nothing is heard.</summary>
	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after the clip's length has passed, where Unity sets it false once
		/// a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		/// <summary>
		/// Ignores both arguments and changes nothing, where Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
	}
}
