// Stand-in for the rest of the Unity engine that the game calls: Time, Application, Input, Random, Debug, and
// placeholders that only hold their values (sound, camera, particles, rendering, gizmos, UI text, attributes).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// This stub fixes deltaTime at one thirtieth of a second and does not scale it by
		/// timeScale. Unity's deltaTime varies per frame and is multiplied by timeScale.
		/// </summary>
		public static float deltaTime { get { return 1f / 30; } }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void Quit() { Engine.quit = true; }
	}

	public enum KeyCode { Escape, F5 }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>
		/// An axis that was never set reads 0 here. Unity throws an ArgumentException for an axis
		/// that is not set up in its input settings.
		/// </summary>
		public static float GetAxisRaw(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Random
	{
		static int current;
		static System.Random generator = new System.Random(0);

		public static int seed { get { return current; } set { current = value; generator = new System.Random(value); } }

		/// <summary>In [0, 1], both ends included.</summary>
		public static float value { get { return generator.Next(0x1000001) / (float)0x1000000; } }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static int Range(int min, int max) { return max > min ? min + generator.Next(max - min) : min; }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1);
				return v;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	/// <summary>There is no editor: gizmos draw nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class YieldInstruction { }
	public class Texture : Object { }

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>No sound device: a source only knows whether it would be playing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, minDistance = 1;
		public bool loop, playOnAwake = true;
		bool playing;
		float startTime;

		public void Play() { playing = true; startTime = Time.time; }
		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && clip && (loop || Time.time - startTime < clip.length); } }
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
	}

	public class ParticleSystem : Component
	{
		public int particleCount;
		/// <summary>
		/// The count only goes up, because particles never die in this stub. Unity's particleCount
		/// is the number of particles alive at that moment.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; colors.TryGetValue(propertyName, out c); return c; }
	}

	public class Renderer : Component
	{
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
