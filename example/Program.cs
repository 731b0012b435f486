/*
 * Start loads the scene named by the first argument, or the cover scene, and runs one frame.
 * Before loading it installs two default cameras and sets Scenes.Build as Engine's scene builder.
 * Main then hands each line of standard input to Do. Do sets the static input state, changes a
 * trackable's status, calls a public method found by reflection or prints the active objects, and
 * most actions are followed by one frame. An exception while following a line is printed and
 * reading goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

namespace Example
{
	/// <summary>
	/// Does Unity's part: loads a scene, runs frames and passes the player's actions, one a line.
	/// </summary>
	public static class Player
	{
		public const float FrameTime = 1f / 30;

		public static void Main(string[] args)
		{
			Start(args.Length > 0 ? args[0] : Scenes.Cover);
			string line;
			while ((line = Console.ReadLine()) != null)
				Do(line);
		}

		public static void Start(string scene)
		{
			// The second argument is true for the front camera, as ListedCamera derives it from a
			// name starting with front.
			WebCamTexture.devices = new[] { new WebCamDevice("back", false), new WebCamDevice("front", true) };
			Engine.sceneBuilder = Scenes.Build;
			Engine.LoadScene(scene);
			Engine.Frame(FrameTime);
		}

		/// <summary>Follows one action of the player; a line it cannot follow is said so.</summary>
		public static void Do(string line)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return;
			try
			{
				switch (words[0])
				{
					case "wait":
						float seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
						// The half-frame margin rounds to whole frames despite float drift: for 1
						// s, t runs from 0 to about 0.967 against a limit of 0.983, giving 30
						// frames, and 0.01 s runs none. The return skips the extra frame below.
						for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime)
							Engine.Frame(FrameTime);
						return;
					case "touch":
						var position = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
						// A tap spans two frames, with finger 0 Began and then Ended at the point;
						// touches are cleared before the frame after the switch, three frames in
						// all.
						foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
						{
							Input.touches = new[] { new Touch { fingerId = 0, position = position, phase = phase } };
							Engine.Frame(FrameTime);
						}
						Input.touches = new Touch[0];
						break;
					case "track":
						// The object must be active, and the status word must be a Status name, or
						// Enum.Parse throws into the catch below.
						Active(words[1]).GetComponent<TrackableBehaviour>().ChangeStatus(Enum.Parse<TrackableBehaviour.Status>(words[2]));
						break;
					case "key":
						Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
						Engine.Frame(FrameTime);
						Input.keysDown.Clear();
						return;
					case "orient":
						Input.deviceOrientation = Enum.Parse<DeviceOrientation>(words[1]);
						break;
					case "cameras":
						WebCamTexture.devices = words.Skip(1).Select(ListedCamera).ToArray();
						break;
					case "screen":
						Screen.width = int.Parse(words[1]);
						Screen.height = int.Parse(words[2]);
						break;
					case "show":
						Show();
						return;
					default:
						Send(words);
						break;
				}
				Engine.Frame(FrameTime);
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot follow '" + line + "': " + e.Message);
			}
		}

		/// <summary>A camera listed as name, or name:WIDTHxHEIGHT for one that gives only that size.</summary>
		static WebCamDevice ListedCamera(string word)
		{
			// 'front:640x480' gives a front camera of 640 by 480, and 'back' gives one without a
			// size; a size without x throws.
			var parts = word.Split(':');
			if (parts.Length == 1)
				return new WebCamDevice(word, word.StartsWith("front"));
			var size = parts[1].Split('x');
			return new WebCamDevice(parts[0], parts[0].StartsWith("front"), int.Parse(size[0]), int.Parse(size[1]));
		}

		/// <summary>A UI event, as a button or event trigger sends it: Object.Method with an optional argument.</summary>
		static void Send(string[] words)
		{
			var names = words[0].Split('.');
			if (names.Length != 2)
				throw new ArgumentException("not an action or Object.Method");
			// Takes the first component, in GetComponents order, that has a public instance method
			// of that name; an overloaded name makes GetMethod throw AmbiguousMatchException.
			var method = Active(names[0]).GetComponents<MonoBehaviour>()
				.Select(b => b.GetType().GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance) is MethodInfo m ? (b, m) : default)
				.FirstOrDefault(p => p.m != null);
			if (method.m == null)
				throw new ArgumentException(names[0] + " has no public method " + names[1]);
			var parameters = method.m.GetParameters();
			// Parameter i takes word i + 1, converted to its type in invariant culture, so '0.5'
			// becomes 0.5f for a float; a missing word throws and extra words are ignored.
			var args = parameters.Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			// An exception thrown inside the called method is logged and the frame still runs;
			// lookup and conversion errors reach Do's message instead.
			try { method.m.Invoke(method.b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>The scene's object of that name, active or not.</summary>
		public static GameObject Find(string name) =>
			Engine.roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);

		static GameObject Active(string name)
		{
			var go = Find(name);
			if (go == null || !go.activeInHierarchy)
				throw new ArgumentException("no active object named " + name);
			return go;
		}

		/// <summary>Prints what a player would see and hear.</summary>
		public static void Show()
		{
			Console.WriteLine("scene " + Engine.sceneName);
			foreach (var root in Engine.roots)
				Show(root, "  ");
		}

		static void Show(GameObject go, string indent)
		{
			// An inactive object hides its whole subtree, since its children are never visited.
			if (!go.activeSelf)
				return;
			var parts = go.GetComponents<Component>().Select(Describe).Where(s => s != null);
			Console.WriteLine((indent + go.name + " " + string.Join(" ", parts)).TrimEnd());
			foreach (Transform child in go.transform)
				Show(child.gameObject, indent + "  ");
		}

		static string Describe(Component c)
		{
			switch (c)
			{
				case Transform t:
					// Scale is reported only when the x scale is not 1; otherwise position is
					// reported only when x or y is not 0, and z is never checked.
					return t.localScale.x != 1 ? "scale=" + t.localScale : t.localPosition.x != 0 || t.localPosition.y != 0 ? "moved=" + t.localPosition : null;
				case UnityEngine.UI.Image i:
					// Alpha prints with at most two decimals, so 1 gives 1 and 0.333 gives 0.33.
					// The material part appears only when a material is set.
					return "image=" + i.sprite?.name + (i.material ? "+" + i.material.name : "") + " alpha=" + i.color.a.ToString("0.##", CultureInfo.InvariantCulture);
				case UnityEngine.UI.Text x:
					return "text=\"" + x.text + "\" alpha=" + x.color.a.ToString("0.##", CultureInfo.InvariantCulture);
				case UnityEngine.UI.ScrollRect s:
					return "scroll=" + s.verticalNormalizedPosition.ToString("0.###", CultureInfo.InvariantCulture);
				case Renderer r:
					return "renderer=" + (r.enabled ? "on" : "off") + " texture=" + (r.material?.mainTexture is WebCamTexture w ? "camera:" + w.deviceName + (w.isPlaying ? " playing" : " stopped") : r.material?.mainTexture?.name);
				case Collider col:
					return "collider=" + (col.enabled ? "on" : "off");
				case AudioSource a:
					return a.isPlaying ? "playing=" + a.clip.name : null;
				case Animator an:
					return an.triggers.Count > 0 ? "triggers=" + string.Join(",", an.triggers) : null;
				case Animation anim:
					return anim.plays > 0 ? "animation played " + anim.plays : null;
				default:
					return null;
			}
		}
	}
}
