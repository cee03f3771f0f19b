// Stands in for UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.SocialPlatforms: the events the editor wires to handlers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action> ();

		public void AddListener (Action call)
		{
			listeners.Add (call);
		}

		public void Invoke ()
		{
			foreach (Action l in listeners.ToArray ())
				l ();
		}
	}

	public class UnityEvent<T>
	{
		readonly List<Action<T>> listeners = new List<Action<T>> ();

		public void AddListener (Action<T> call)
		{
			listeners.Add (call);
		}

		public void Invoke (T value)
		{
			foreach (Action<T> l in listeners.ToArray ())
				l (value);
		}
	}
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.Events;

	public class BaseEventData
	{
	}

	/// <summary>The drag events of an object, as the editor's EventTrigger wires them.</summary>
	public class EventTrigger : Component
	{
		public UnityEvent<BaseEventData> beginDrag = new UnityEvent<BaseEventData> ();
		public UnityEvent<BaseEventData> drag = new UnityEvent<BaseEventData> ();
		public UnityEvent<BaseEventData> endDrag = new UnityEvent<BaseEventData> ();
	}
}

namespace UnityEngine.SocialPlatforms
{
}
