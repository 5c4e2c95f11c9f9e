// Stand-in for the Unity engine: the running scene, its frame loop, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		internal const float FrameTime = 0.02f;

		// Every object made since the last run ended, prefabs included.
		public static List<GameObject> Objects = new List<GameObject>();
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
		internal static bool loaded;
		internal static bool inFrame;
		internal static bool quitting;
		public static bool ended;
		internal static int missingLevel;
		internal static int frame;
		internal static double time;
		internal static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		// Runs Awake on every component in creation order.
		internal static void Load()
		{
			time = 0;
			frame = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			ended = quitting = false;
			missingLevel = -1;
			routines.Clear();
			destroyed.Clear();
			Physics.touching.Clear();
			Input.Release();
			PlayerPrefs.Load();
			loaded = true;
			foreach (GameObject go in Live().ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					Awake(c);
				}
			}
		}

		internal static IEnumerable<GameObject> Live()
		{
			return Objects.Where(go => !go.isPrefab);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Awake(Component c)
		{
			if (c.awoken)
			{
				return;
			}
			c.awoken = true;
			c.Wake();
			Send(c, "Awake");
		}

		internal static void Frame()
		{
			inFrame = true;
			frame++;
			// Each frame advances a fixed 0.02 s times timeScale, so runs repeat exactly. Unity
			// instead measures deltaTime from the real time the previous frame took.
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			if (Time.timeScale > 0)
			{
				// Physics steps once per frame here, after Start and before Update. Unity runs
				// physics on its own fixed timestep, zero or several times per frame.
				Physics.Step();
			}
			if (Input.GetMouseButtonDown(0))
			{
				Collider under = Physics.Nearest(Physics.Pick(Input.mousePosition), -1);
				if (under != null)
				{
					under.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started)
				{
					Send(b, "Update");
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				if (r.frame < frame && time >= r.until - 1e-4)
				{
					Resume(r);
				}
			}
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Behaviours())
			{
				Send(b, "OnGUI");
			}
			inFrame = false;
			if (quitting)
			{
				End();
				return;
			}
			foreach (GameObject go in destroyed.ToArray())
			{
				foreach (GameObject g in go.SelfAndChildren().ToArray())
				{
					foreach (Component c in g.components)
					{
						Send(c, "OnDestroy");
					}
					Objects.Remove(g);
				}
			}
			destroyed.Clear();
		}

		// Destroys every object, each OnDestroy running, and ends the run.
		internal static void End()
		{
			foreach (GameObject go in Live().ToArray())
			{
				foreach (Component c in go.components)
				{
					Send(c, "OnDestroy");
				}
			}
			Objects.Clear();
			routines.Clear();
			loaded = false;
			ended = true;
			if (missingLevel >= 0)
			{
				Console.WriteLine("Scene " + missingLevel + " is not in this build: the run ends.");
			}
		}

		// Runs a coroutine up to its next yield.
		internal static void Resume(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more || !Objects.Contains(r.owner.gameObject))
			{
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0 : time + wait.seconds;
			if (!routines.Contains(r))
			{
				routines.Add(r);
			}
		}

		// Calls a message found by name, public or private, with the argument where it takes one.
		internal static void Send(Component c, string message, object arg = null)
		{
			Type type = c.GetType();
			MethodInfo m;
			if (!methods.TryGetValue((type, message), out m))
			{
				for (Type t = type; m == null && t.Assembly != typeof(Scene).Assembly; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				}
				methods[(type, message)] = m;
			}
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			Console.WriteLine(e);
		}
	}
}
