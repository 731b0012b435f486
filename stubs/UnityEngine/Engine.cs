// Stand-in for Unity's player loop: the host loads scenes and advances frames; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static bool loading;
		internal static string pendingScene;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> sceneBuilder;
		public static string sceneName { get; private set; }
		public static IEnumerable<GameObject> roots => objects.Where(o => o.transform.parent == null).ToList();

		/// <summary>Replaces the scene's objects with the named scene's, then wakes the active ones.</summary>
		public static void LoadScene(string name)
		{
			foreach (var go in roots)
				DestroyObject(go);
			objects.Clear();
			pendingScene = null;
			sceneName = name;
			loading = true;
			try { sceneBuilder(name); }
			finally { loading = false; }
			foreach (var b in Behaviours())
				if (!b.awoken && b.gameObject.activeInHierarchy)
					Wake(b);
		}

		/// <summary>Runs one frame that lasts the given time.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			Time.frameCount++;
			foreach (var go in objects.ToList())
				foreach (var src in go.components.OfType<AudioSource>())
					src.Advance(deltaTime);
			foreach (var b in Behaviours())
				if (Live(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			// Only Start and Update are sent each frame, unlike Unity, which also calls
			// FixedUpdate and LateUpdate.
			foreach (var b in Behaviours())
				if (Live(b) && b.started)
					Send(b, "Update");
			foreach (var inv in invokes.ToList())
				if (inv.due <= Time.now && invokes.Contains(inv))
				{
					if (inv.repeat < 0)
						invokes.Remove(inv);
					else
						inv.due += Math.Max(inv.repeat, deltaTime);
					Send(inv.owner, inv.method);
				}
			foreach (var co in coroutines.ToList())
				if (!co.endOfFrame && co.frame < Time.frameCount && co.due <= Time.now)
					Step(co);
			foreach (var co in coroutines.ToList())
				if (co.endOfFrame)
					Step(co);
			if (pendingScene != null)
				LoadScene(pendingScene);
		}

		static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

		internal static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Send(b, "Awake");
			if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
			{
				b.live = true;
				Send(b, "OnEnable");
			}
		}

		internal static void Activate(GameObject go, bool on)
		{
			var family = go.transform.children.SelectMany(t => GameObject.Family(t.gameObject, false)).Prepend(go).ToList();
			foreach (var g in family)
			{
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (on && !b.awoken && g.activeInHierarchy)
						Wake(b);
					else if (on && b.enabled && !b.live && g.activeInHierarchy)
					{
						b.live = true;
						Send(b, "OnEnable");
					}
					else if (!on && b.live)
					{
						b.live = false;
						Send(b, "OnDisable");
					}
				}
				if (!on)
					coroutines.RemoveAll(c => c.owner.gameObject == g);
			}
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.activeInHierarchy)
				Activate(go, false);
			foreach (var g in GameObject.Family(go, true).ToList())
			{
				foreach (var b in g.components.OfType<MonoBehaviour>())
					if (b.awoken)
						Send(b, "OnDestroy");
				foreach (var c in g.components)
					c.destroyed = true;
				g.destroyed = true;
				coroutines.RemoveAll(c => c.owner.gameObject == g);
				invokes.RemoveAll(i => i.owner.gameObject == g);
			}
		}

		/// <summary>Calls a message or invoked method by name, private ones and those of base classes included.</summary>
		internal static void Send(MonoBehaviour b, string method)
		{
			var key = (b.GetType(), method);
			if (!messages.TryGetValue(key, out var info))
			{
				for (var t = b.GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
					info = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[key] = info;
			}
			if (info == null)
				return;
			// A Start that returns IEnumerator is only called here, so its body never runs, unlike
			// Unity, which runs such a Start as a coroutine.
			try { info.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Step(Coroutine co)
		{
			if (!coroutines.Contains(co))
				return;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more)
			{
				coroutines.Remove(co);
				return;
			}
			co.frame = Time.frameCount;
			co.endOfFrame = co.routine.Current is WaitForEndOfFrame;
			co.due = co.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
		}
	}
}
