using System.Collections.Generic;
using UnityEngine;

namespace com.jalvalix.eventManager
{
	public interface IEvent
	{
		string GetName();
		object GetData();
	}

	public interface IEventListener
	{
		bool HandleEvent(IEvent evt);
	}

	/// <summary>
	/// Hands each queued event, on the next frame, to every listener added for its name. It is made
	/// on first use and goes with its scene, so a new scene starts with no listeners.
	/// </summary>
	public class EventManager : MonoBehaviour
	{
		private static EventManager _instance;
		private Dictionary<string, List<IEventListener>> _listeners = new Dictionary<string, List<IEventListener>>();
		private List<IEvent> _queue = new List<IEvent>();

		public static EventManager instance
		{
			get
			{
				if (!_instance)
				{
					_instance = new GameObject("EventManager").AddComponent<EventManager>();
				}
				return _instance;
			}
		}

		public void AddListener(IEventListener listener, string eventName)
		{
			if (!_listeners.ContainsKey(eventName))
			{
				_listeners[eventName] = new List<IEventListener>();
			}
			_listeners[eventName].Add(listener);
		}

		public void QueueEvent(IEvent evt)
		{
			_queue.Add(evt);
		}

		void Update()
		{
			List<IEvent> events = _queue;
			_queue = new List<IEvent>();
			foreach (IEvent evt in events)
			{
				if (_listeners.ContainsKey(evt.GetName()))
				{
					foreach (IEventListener listener in _listeners[evt.GetName()].ToArray())
					{
						listener.HandleEvent(evt);
					}
				}
			}
		}
	}
}
