// Stands in for UnityEngine's Object, GameObject, Component and MonoBehaviour: the scene graph and the script lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static implicit operator bool (Object o)
		{
			return Alive (o);
		}

		public static bool operator == (Object a, Object b)
		{
			return Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Object o ? this == o : other == null && !Alive (this);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Rebuilds the prefab by running its recipe rather than copying the original as it is now,
		/// unlike Unity, which clones the object with its current state.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject prefab = component != null ? component.gameObject : (GameObject)original;
			GameObject copy = Engine.Build (prefab.recipe);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return component != null ? copy.GetComponent (component.GetType ()) : copy;
		}

		public static void Destroy (Object obj, float t = 0)
		{
			if (obj)
				Engine.destroyQueue.Add ((obj, Engine.now + t));
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keptOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal Func<GameObject> recipe;
		internal bool isPrefab;
		internal bool keptOnLoad;
		bool active = true;

		/// <summary>
		/// Every object gets a RectTransform here, unlike Unity, which gives a plain Transform to
		/// an object made with new GameObject.
		/// </summary>
		public GameObject (string name)
		{
			this.name = name;
			AddComponent<RectTransform> ();
			Engine.roots.Add (transform);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return !destroyed && active && (parent == null ? !isPrefab : parent.gameObject.activeInHierarchy);
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (activeInHierarchy && Engine.building == 0)
				Engine.Wake (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		public Component GetComponent (Type type)
		{
			return components.Find (c => type.IsInstanceOfType (c));
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && Engine.building == 0)
				Engine.Wake (this);
			else if (was && !activeInHierarchy)
				Engine.Sleep (this);
		}

		/// <summary>
		/// A method no component has is skipped silently, unlike Unity, which by default logs an
		/// error for a message with no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				c.GetType ().GetMethod (methodName, Engine.AnyInstance)?.Invoke (c, new [] { value });
		}

		public static GameObject Find (string name)
		{
			return Engine.Find (name, 1);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Engine.now + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName = null)
		{
			Engine.invokes.RemoveAll (i => i.owner == this && (methodName == null || i.method == methodName));
		}

		/// <summary>
		/// Returns nothing, unlike Unity, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (new Engine.Routine { owner = this, body = routine });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}

		internal void Call (string methodName)
		{
			GetType ().GetMethod (methodName, Engine.AnyInstance, null, Type.EmptyTypes, null)?.Invoke (this, null);
		}
	}
}
