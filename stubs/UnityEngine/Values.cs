// Stand-in for the Unity engine, which can't be had here: its value types, time, scene loading,
// saved prefs and the plain components that the game's scripts read. Scenes themselves are not
// loaded; the name of the last one asked for is recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Time
	{
		/// <summary>
		/// The frame's length times timeScale, set by Engine.Frame.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The scene last loaded.
		/// </summary>
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Set by Quit, for the host to read.
		/// </summary>
		public static bool quit { get; internal set; }

		public static bool runInBackground;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return new AsyncOperation(name);
		}

		public static void Quit()
		{
			quit = true;
		}
	}

	/// <summary>
	/// A scene load whose progress rises by a tenth each frame; the scene counts as loaded when
	/// it reaches 1.
	/// </summary>
	public class AsyncOperation
	{
		readonly string scene;
		int steps;

		internal AsyncOperation(string scene)
		{
			this.scene = scene;
			Engine.loads.Add(this);
		}

		public float progress
		{
			get { return steps / 10f; }
		}

		internal void Step()
		{
			if (++steps == 10)
			{
				Application.loadedLevelName = scene;
				Engine.loads.Remove(this);
			}
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) && value is int i ? i : 0; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object value) && value is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public class SpriteRenderer : Component
	{
		public Color color;
		public Bounds bounds;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public float aspect;
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		public float time;
		float level = 1;

		/// <summary>
		/// Kept between 0 and 1, as the engine keeps it.
		/// </summary>
		public float volume
		{
			get { return level; }
			set { level = Math.Clamp(value, 0f, 1f); }
		}

		/// <summary>
		/// A disabled source plays nothing.
		/// </summary>
		public bool isPlaying
		{
			get { return playing && enabled; }
		}

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		public float duration;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Application.LoadLevelAsync(sceneName);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color;
	}
}
