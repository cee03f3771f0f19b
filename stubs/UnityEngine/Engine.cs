// Stands in for the Unity player loop: the one static world, its frame clock, scene loading, and the taps and drags the host delivers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Frames are a fixed 0.02 s, so Time.deltaTime never varies here, whereas Unity measures
		/// it from real frame time.
		/// </summary>
		public const float FrameTime = 0.02f;

		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<Transform> roots = new List<Transform> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<string, Func<GameObject>> prefabRecipes = new Dictionary<string, Func<GameObject>> ();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		internal static int building;
		internal static double now;
		internal static string levelToLoad;
		static int frame;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public int frame;
		}

		public static void RegisterScene (string name, Action build)
		{
			scenes [name] = build;
		}

		public static void RegisterPrefab (string path, Func<GameObject> recipe)
		{
			prefabRecipes [path] = recipe;
		}

		/// <summary>A prefab: built once by its recipe, never woken; Instantiate runs the recipe again for each copy.</summary>
		public static GameObject Prefab (Func<GameObject> recipe)
		{
			GameObject prefab = Build (recipe);
			prefab.isPrefab = true;
			roots.Remove (prefab.transform);
			return prefab;
		}

		internal static GameObject LoadPrefab (string path)
		{
			if (!prefabs.ContainsKey (path) && prefabRecipes.ContainsKey (path))
				prefabs [path] = Prefab (prefabRecipes [path]);
			return prefabs.GetValueOrDefault (path);
		}

		internal static GameObject Build (Func<GameObject> recipe)
		{
			building++;
			try
			{
				GameObject go = recipe ();
				go.recipe = recipe;
				return go;
			}
			finally
			{
				building--;
			}
		}

		internal static void Wake (GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray ())
				Wake (c);
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Wake (child.gameObject);
		}

		internal static void Wake (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (!b)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				behaviours.Add (b);
				b.Call ("Awake");
			}
			b.Call ("OnEnable");
		}

		internal static void Sleep (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour b && b.awoken)
				{
					b.Call ("OnDisable");
					routines.RemoveAll (r => r.owner == b);
				}
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Sleep (child.gameObject);
		}

		static void DestroyNow (Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy)
					Sleep (go);
				go.transform.Siblings ().Remove (go.transform);
				MarkDestroyed (go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.awoken)
				{
					if (c.gameObject.activeInHierarchy)
						b.Call ("OnDisable");
					b.Call ("OnDestroy");
				}
				c.gameObject.components.Remove (c);
			}
			obj.destroyed = true;
		}

		static void MarkDestroyed (GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray ())
				MarkDestroyed (child.gameObject);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour b && b.awoken)
					b.Call ("OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		internal static void Resume (Routine r)
		{
			if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext ())
				return;
			r.frame = frame;
			// Only WaitForSeconds delays by time. Any other yielded value, a nested coroutine
			// included, resumes on the next frame, whereas Unity waits for a yielded coroutine to
			// finish.
			r.wake = now + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add (r);
		}

		/// <summary>Runs one frame: Start, Update, invokes, coroutines, tweens, then the end of the frame.</summary>
		public static void Step ()
		{
			frame++;
			now += FrameTime;
			Time.deltaTime = FrameTime;
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b && !b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call ("Start");
				}
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b && b.started && b.gameObject.activeInHierarchy)
					b.Call ("Update");
			foreach (Invocation i in invokes.ToArray ())
				if (i.due <= now + 1e-6 && invokes.Contains (i))
				{
					if (i.repeat > 0)
						i.due += i.repeat;
					else
						invokes.Remove (i);
					if (i.owner)
						i.owner.Call (i.method);
				}
			foreach (Routine r in routines.ToArray ())
				if (r.frame < frame && r.wake <= now + 1e-6 && routines.Remove (r))
					Resume (r);
			DOTween.Step (FrameTime);

			List<(Object obj, double due)> due = destroyQueue.FindAll (d => d.due <= now + 1e-6);
			destroyQueue.RemoveAll (d => d.due <= now + 1e-6);
			due.ForEach (d => DestroyNow (d.obj));
			behaviours.RemoveAll (b => !b);
			invokes.RemoveAll (i => !i.owner);
			if (levelToLoad != null)
				LoadLevel ();
			Input.mouseUp = false;
		}

		static void LoadLevel ()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (Transform root in roots.ToArray ())
				if (!root.gameObject.keptOnLoad)
					DestroyNow (root.gameObject);
			int first = roots.Count;
			building++;
			// An unregistered name throws KeyNotFoundException here, whereas Unity logs an error
			// that the level cannot be loaded.
			scenes [name] ();
			building--;
			foreach (Transform root in roots.GetRange (first, roots.Count - first))
				Wake (root.gameObject);
		}

		public static void Wait (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--)
				Step ();
		}

		/// <summary>A tap on the object: its Button clicks or its Toggle flips, in a frame where the mouse button comes up.</summary>
		public static void Tap (GameObject go)
		{
			Button button = go.GetComponent<Button> ();
			Toggle toggle = go.GetComponent<Toggle> ();
			// onClick is invoked directly, with no raycast and no interactable check. Unity's
			// EventSystem clicks a button only when the pointer hits it and it is interactable.
			if (button)
				button.onClick.Invoke ();
			else if (toggle)
				toggle.isOn = !toggle.isOn;
			Input.mouseUp = true;
			Step ();
		}

		/// <summary>A drag over the object: begin, one drag step a frame with the finger moving, end.</summary>
		public static void Drag (GameObject go, int steps)
		{
			EventTrigger trigger = go.GetComponent<EventTrigger> ();
			BaseEventData data = new BaseEventData ();
			trigger?.beginDrag.Invoke (data);
			for (int i = 0; i < steps; i++)
			{
				Input.mousePosition = new Vector3 (540 + 150 * (float)Math.Sin (i * 0.3), 960 + 100 * (float)Math.Cos (i * 0.2), 0);
				trigger?.drag.Invoke (data);
				Step ();
			}
			trigger?.endDrag.Invoke (data);
			Input.mouseUp = true;
			Step ();
		}

		/// <summary>The active objects, depth first, with their depth.</summary>
		public static IEnumerable<(GameObject go, int depth)> ActiveObjects ()
		{
			Stack<(Transform, int)> stack = new Stack<(Transform, int)> ();
			for (int i = roots.Count - 1; i >= 0; i--)
				stack.Push ((roots [i], 0));
			while (stack.Count > 0)
			{
				(Transform t, int depth) = stack.Pop ();
				if (!t.gameObject.activeSelf)
					continue;
				yield return (t.gameObject, depth);
				for (int i = t.childCount - 1; i >= 0; i--)
					stack.Push ((t.GetChild (i), depth + 1));
			}
		}

		/// <summary>The n-th active object so named, or null.</summary>
		public static GameObject Find (string name, int n)
		{
			foreach ((GameObject go, int depth) in ActiveObjects ())
				if (go.name == name && --n == 0)
					return go;
			return null;
		}

		/// <summary>A fresh world: every object destroyed as Unity would, and the clock, tweens and registrations cleared.</summary>
		public static void Reset ()
		{
			foreach (Transform root in roots.ToArray ())
				DestroyNow (root.gameObject);
			DOTween.KillAll ();
			foreach (var list in new IList [] { roots, behaviours, invokes, routines, destroyQueue })
				list.Clear ();
			scenes.Clear ();
			prefabRecipes.Clear ();
			prefabs.Clear ();
			Resources.UnloadUnusedAssets ();
			levelToLoad = null;
			now = 0;
			frame = 0;
		}
	}
}
