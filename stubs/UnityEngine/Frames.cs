// Stand-in for the Unity engine: the player loop (frames, scenes, coroutines, invokes, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// The host registers each scene as a builder of its objects; Application.LoadLevel asks for one.
	public static class Scenes
	{
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		/// The scene loaded last.
		public static string current { get; private set; }

		internal static string pending;

		public static void Register(string name, Action build)
		{
			builders[name] = build;
		}

		internal static void Request(string name)
		{
			if (!builders.ContainsKey(name))
			{
				Console.Out.WriteLine("[scene] " + name + " is not in the build yet: it cannot be loaded");
				return;
			}
			if (Frames.inFrame)
			{
				pending = name;
			}
			else
			{
				Load(name);
			}
		}

		/// Destroys the current scene's objects and builds the named one.
		internal static void Load(string name)
		{
			pending = null;
			Frames.DestroyAll();
			current = name;
			Console.Out.WriteLine("[scene] " + name);
			builders[name]();
		}
	}

	/// One frame: queued device messages, Start (once) and Update on every behaviour, invokes,
	/// coroutines, OnGUI once with the frame's input, end-of-frame coroutines, destroys, then a
	/// pending scene load.
	public static class Frames
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Coroutine handle = new Coroutine();
			public object wait;
			public float resumeAt;
			public int steppedFrame;
		}

		private class Invoked
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal static bool inFrame;
		public static int frameCount { get; private set; }

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Invoked> invokes = new List<Invoked>();
		private static readonly List<Object> toDestroy = new List<Object>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Run()
		{
			inFrame = true;
			frameCount++;
			Time.time += Time.deltaTime;

			Device.Deliver();

			StartNew();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Runs(b) && b.started)
				{
					Message(b, "Update");
				}
			}
			RunInvokes();
			StartNew();

			StepRoutines(false);

			GUI.BeginFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Runs(b) && b.started && FindMethod(b.GetType(), "OnGUI") != null)
				{
					GUI.ResetState();
					// OnGUI runs once a frame here; Unity calls it several times a frame, once for
					// each GUI event.
					Message(b, "OnGUI");
				}
			}
			foreach (GameObject go in objects.ToArray())
			{
				GUIText text = go.GetComponent<GUIText>();
				if (text != null && text.enabled)
				{
					GUI.RecordText(text);
				}
			}
			GUI.EndFrame();

			StepRoutines(true);

			inFrame = false;
			DestroyPending();
			if (Scenes.pending != null)
			{
				Scenes.Load(Scenes.pending);
			}
			Input.EndFrame();
		}

		/// Sends OnApplicationFocus(focus) to every behaviour, as when the app goes to or comes
		/// back from the background.
		public static void SendFocus(bool focus)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Runs(b))
				{
					Message(b, "OnApplicationFocus", focus);
				}
			}
		}

		private static bool Runs(MonoBehaviour b)
		{
			return Object.Alive(b) && b.enabled && Object.Alive(b.gameObject);
		}

		private static void StartNew()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (Runs(b) && !b.started)
					{
						b.started = true;
						any = true;
						Message(b, "Start");
					}
				}
			}
		}

		internal static void AddObject(GameObject go)
		{
			objects.Add(go);
		}

		internal static void AddBehaviour(MonoBehaviour b)
		{
			behaviours.Add(b);
			Message(b, "Awake");
		}

		internal static GameObject FindObject(string name)
		{
			foreach (GameObject go in objects)
			{
				if (!go.destroyed && go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		/// Unity destroys at the end of the frame; outside a frame it is done at once.
		internal static void Destroy(Object obj)
		{
			if (inFrame)
			{
				if (!toDestroy.Contains(obj))
				{
					toDestroy.Add(obj);
				}
			}
			else
			{
				DestroyNow(obj);
			}
		}

		private static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Component c in go.components.ToArray())
				{
					DestroyNow(c);
				}
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			MonoBehaviour b = obj as MonoBehaviour;
			if (b != null)
			{
				// OnDisable is sent here even to a disabled behaviour; Unity sends it only to one
				// that is enabled and active.
				Message(b, "OnDisable");
				Message(b, "OnDestroy");
				behaviours.Remove(b);
				routines.RemoveAll(r => r.owner == b);
				invokes.RemoveAll(i => i.owner == b);
			}
			obj.destroyed = true;
		}

		/// The app exits: every object is destroyed and the device's undelivered messages are dropped.
		public static void Shutdown()
		{
			DestroyAll();
			Device.Clear();
		}

		internal static void DestroyAll()
		{
			foreach (GameObject go in objects.ToArray())
			{
				DestroyNow(go);
			}
			toDestroy.Clear();
		}

		// ---- methods by name ----

		/// The instance method of that name (public or not, with no parameter or one), looked up
		/// through the base classes.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[key] = found;
			return found;
		}

		private static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null)
			{
				Call(b, m, null);
			}
		}

		private static void Message(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null)
			{
				Call(b, m, value);
			}
		}

		/// Calls a game method; an exception is logged and the frame goes on, as in Unity.
		internal static object Call(MonoBehaviour b, MethodInfo m, object value)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// ---- invokes ----

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			Invoked i = new Invoked();
			i.owner = owner;
			i.method = method;
			i.due = Time.time + time;
			invokes.Add(i);
		}

		private static void RunInvokes()
		{
			foreach (Invoked i in invokes.ToArray())
			{
				if (Time.time >= i.due && invokes.Remove(i) && Runs(i.owner))
				{
					Message(i.owner, i.method);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		private static void StepRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.steppedFrame == frameCount && !endOfFrame)
				{
					continue;
				}
				// A disabled behaviour's coroutines wait here; Unity keeps running them and stops
				// them only when the object is deactivated or destroyed.
				if (!Runs(r.owner))
				{
					if (!Object.Alive(r.owner) || !Object.Alive(r.owner.gameObject))
					{
						routines.Remove(r);
					}
					continue;
				}
				bool due;
				if (r.wait is WaitForEndOfFrame)
				{
					due = endOfFrame;
				}
				else if (endOfFrame)
				{
					due = false;
				}
				else if (r.wait is WaitForSeconds)
				{
					due = Time.time >= r.resumeAt;
				}
				else if (r.wait is Coroutine)
				{
					due = ((Coroutine)r.wait).done;
				}
				else
				{
					due = true;
				}
				if (due)
				{
					Step(r);
				}
			}
		}

		/// Runs the routine to its next yield; a yielded IEnumerator runs nested.
		private static void Step(Routine r)
		{
			r.steppedFrame = frameCount;
			while (true)
			{
				IEnumerator e = r.stack.Peek();
				bool moved;
				try
				{
					moved = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					moved = false;
					r.stack.Clear();
				}
				if (!moved)
				{
					if (r.stack.Count > 0)
					{
						r.stack.Pop();
					}
					if (r.stack.Count == 0)
					{
						r.handle.done = true;
						routines.Remove(r);
						return;
					}
					continue;
				}
				object current = e.Current;
				if (current is IEnumerator)
				{
					r.stack.Push((IEnumerator)current);
					continue;
				}
				r.wait = current;
				if (current is WaitForSeconds)
				{
					r.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				}
				return;
			}
		}
	}
}
