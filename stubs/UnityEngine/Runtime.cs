// Stands in for UnityEngine's runtime services: Time, Input, Camera, Canvas, Resources, assets, audio, particles, PlayerPrefs, Debug, Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool mouseUp;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && mouseUp;
		}
	}

	public class Camera : Component
	{
		/// <summary>The first active camera; the screen is 1080 x 1920 pixels, 10 world units high.</summary>
		public static Camera main
		{
			get { return Engine.ActiveObjects ().Select (o => o.go.GetComponent<Camera> ()).FirstOrDefault (c => c); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			return new Vector3 ((p.x - 540) / 192, (p.y - 960) / 192, p.z + transform.position.z);
		}
	}

	public class Canvas : Component
	{
		public Camera worldCamera;
	}

	public class Sprite : Object
	{
		public Sprite (string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite> ();
		static readonly string root = Path.Combine (AppContext.BaseDirectory, "Assets", "Resources");

		public static T Load<T> (string path) where T : Object
		{
			if (typeof (T) == typeof (GameObject))
				return Engine.LoadPrefab (path) as T;
			string file = Path.Combine (root, path + ".png");
			return File.Exists (file) ? LoadSprite (file) as T : null;
		}

		public static T [] LoadAll<T> (string path) where T : Object
		{
			string folder = Path.Combine (root, path);
			string [] files = Directory.Exists (folder) ? Directory.GetFiles (folder, "*.png") : new string [0];
			return files.Select (f => LoadSprite (f) as T).ToArray ();
		}

		static Sprite LoadSprite (string file)
		{
			file = Path.GetFullPath (file);
			if (!sprites.ContainsKey (file))
				sprites [file] = new Sprite (Path.GetFileNameWithoutExtension (file));
			return sprites [file];
		}

		/// <summary>
		/// Drops every cached sprite, used or not, unlike Unity, which frees only assets that
		/// nothing references.
		/// </summary>
		public static void UnloadUnusedAssets ()
		{
			sprites.Clear ();
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			PlayDelayed (0);
		}

		/// <summary>
		/// The delay is ignored and the clip is only written to the console; isPlaying stays true
		/// until Stop, unlike Unity, where it turns false once the clip ends.
		/// </summary>
		public void PlayDelayed (float delay)
		{
			isPlaying = true;
			PlayOneShot (clip);
		}

		public void PlayOneShot (AudioClip clip, float volumeScale = 1)
		{
			if (!mute)
				Console.WriteLine (name + " plays " + clip.name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// Play and Stop do nothing in this stub.
	/// </summary>
	public class ParticleSystem : Component
	{
		public void Play ()
		{
		}

		public void Stop ()
		{
		}
	}

	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, int> values;

		/// <summary>The file the preferences live in: the host's or the test's choice.</summary>
		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.GetValueOrDefault (key, defaultValue);
		}

		/// <summary>
		/// Each call rewrites the whole file at once, unlike Unity, which writes preferences on
		/// Save or at quit.
		/// </summary>
		public static void SetInt (string key, int value)
		{
			values [key] = value;
			File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = name;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open " + url);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height)
		{
		}
	}
}
