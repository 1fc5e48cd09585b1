// Stand-in for UnionAssets' CEvent, EventDispatcher and SA_Singleton: named events with listeners, one object per service.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public readonly string name;
		public readonly object data;

		public CEvent(string name, object data)
		{
			this.name = name;
			this.data = data;
		}
	}

	public class EventDispatcher : MonoBehaviour
	{
		readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

		public void addEventListener(string eventName, Action handler)
		{
			Listen(eventName, handler);
		}

		public void addEventListener(string eventName, Action<CEvent> handler)
		{
			Listen(eventName, handler);
		}

		public void dispatch(string eventName, object data = null)
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(eventName, out list))
			{
				return;
			}
			CEvent e = new CEvent(eventName, data);
			foreach (Delegate handler in list.ToArray())
			{
				if (handler is Action<CEvent>)
				{
					((Action<CEvent>)handler)(e);
				}
				else
				{
					((Action)handler)();
				}
			}
		}

		void Listen(string eventName, Delegate handler)
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(eventName, out list))
			{
				list = new List<Delegate>();
				listeners[eventName] = list;
			}
			list.Add(handler);
		}
	}
}

public abstract class SA_Singleton<T> : UnionAssets.FLE.EventDispatcher where T : MonoBehaviour
{
	static T current;
	readonly List<Action> answers = new List<Action>();

	public static T instance
	{
		get
		{
			if (current == null)
			{
				current = FindObjectOfType<T>();
				if (current == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					current = go.AddComponent<T>();
					DontDestroyOnLoad(go);
				}
			}
			return current;
		}
	}

	// An answer the service gives on the next frame, as the native side answers later.
	protected void Later(Action answer)
	{
		answers.Add(answer);
	}

	protected void Update()
	{
		if (answers.Count == 0)
		{
			return;
		}
		// An answer that calls Later again waits for the next Update, since the queue is copied
		// and cleared before any answer runs.
		Action[] due = answers.ToArray();
		answers.Clear();
		foreach (Action answer in due)
		{
			answer();
		}
	}
}
