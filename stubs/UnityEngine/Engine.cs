// Stand-in for the Unity engine's player loop, which can't be had here: it keeps the scene, finds
// the scripts' messages by name and runs frames of 1/60 s for the host, which feeds it input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double at;
			public Action act;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static bool loaded;
		internal static double time, clock;
		internal static string clicked;
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<string> drawn = new List<string>(), shown = new List<string>();
		static List<string> buttons = new List<string>();
		public static bool quit;

		/// <summary>Wakes the scene: Awake then OnEnable, object by object in scene order.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject go in scene.ToArray())
				if (go.activeSelf)
					Activated(go, true);
		}

		public static void Frame()
		{
			time += Time.deltaTime;
			clock += 1 / 60.0;
			Each("Start");
			// FixedUpdate runs once per frame here, while Unity runs it on its own fixed step,
			// zero or more times a frame. As in Unity, it stops while timeScale is 0.
			if (Time.timeScale != 0)
				Each("FixedUpdate");
			Each("Update");
			foreach (Timer timer in timers.Where(t => t.at <= time).ToArray())
			{
				timers.Remove(timer);
				if (timer.owner == null || timer.owner.isActiveAndEnabled)
					timer.act();
			}
			drawn = new List<string>();
			buttons.Clear();
			Each("Start");
			Each("OnGUI");
			clicked = null;
			Input.keyUp = null;
			Input.current = new Touch[0];
			if (drawn.SequenceEqual(shown))
				return;
			shown = drawn;
			Console.WriteLine("[GUI]" + string.Concat(drawn.Select(d => "\n  " + d)));
		}

		public static void Press(KeyCode key)
		{
			Input.keyUp = key;
		}

		public static void Touch(TouchPhase phase, Vector2 position)
		{
			Input.current = new[] { new Touch { phase = phase, position = position } };
		}

		/// <summary>Clicks, in the next frame, the button of the last frame with that label, else the first that starts with it.</summary>
		public static bool Click(string label)
		{
			clicked = buttons.Contains(label) ? label : buttons.FirstOrDefault(b => b.StartsWith(label));
			return clicked != null;
		}

		public static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}

		internal static void Draw(string item, string label = null)
		{
			drawn.Add(item);
			if (label != null)
				buttons.Add(label);
		}

		internal static void After(double seconds, MonoBehaviour owner, Action act, IEnumerator routine = null)
		{
			timers.Add(new Timer { owner = owner, at = time + seconds, act = act, routine = routine });
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Report(e);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, including a nested routine, resumes on
			// the next frame here, while Unity runs a yielded routine to its end before resuming.
			After(wait == null ? 0 : wait.seconds, owner, () => Step(owner, routine), routine);
		}

		internal static void StopCoroutines(GameObject go, MonoBehaviour owner)
		{
			timers.RemoveAll(t => t.routine != null && t.owner.gameObject == go && (owner == null || t.owner == owner));
		}

		internal static void Activated(GameObject go, bool active)
		{
			if (!active)
				StopCoroutines(go, null);
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
			{
				if (active)
					Wake(b);
				else if (b.enabled && b.awoken)
					Call(b, "OnDisable");
			}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.isActiveAndEnabled)
				Call(b, "OnEnable");
		}

		static void Each(string message)
		{
			foreach (GameObject go in scene.ToArray())
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
					if (b.isActiveAndEnabled && b.started != (message == "Start"))
					{
						b.started = true;
						Call(b, message);
					}
		}

		/// <summary>Calls the message on the script, public or not, declared on its class or a base class.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo method;
			if (!methods.TryGetValue((b.GetType(), name), out method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
				methods[(b.GetType(), name)] = method;
			}
			if (method == null)
				return false;
			try
			{
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (Exception e)
			{
				Report(e.InnerException ?? e);
			}
			return true;
		}
	}
}
