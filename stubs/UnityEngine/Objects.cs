// Stand-in for the Unity engine: objects, components, behaviours and the assets the game holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string name_ = string.Empty;

		public virtual string name
		{
			get { return name_; }
			set { name_ = value; }
		}

		public static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null))
			{
				Frames.Destroy(obj);
			}
		}

		// As in Unity, a destroyed object compares equal to null.
		internal static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !Alive(a);
			bool bNull = !Alive(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return this == (o as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private readonly Transform transform_;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform_ = new Transform();
			transform_.gameObject_ = this;
			components.Add(transform_);
			Frames.AddObject(this);
		}

		public Transform transform { get { return transform_; } }

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject_ = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				Frames.AddBehaviour(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T)
				{
					return (T)c;
				}
			}
			return null;
		}

		/// Calls the method of that name (public or not, no argument or one) on every behaviour of
		/// this object, as Unity's SendMessage does.
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null)
				{
					continue;
				}
				MethodInfo method = Frames.FindMethod(b.GetType(), methodName);
				if (method == null)
				{
					continue;
				}
				received = true;
				Frames.Call(b, method, value);
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
			}
		}

		public static GameObject Find(string name)
		{
			return Frames.FindObject(name);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;

		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_.transform; } }

		public override string name
		{
			get { return gameObject_ != null ? gameObject_.name : base.name; }
			set { if (gameObject_ != null) gameObject_.name = value; else base.name = value; }
		}

		/// The legacy shortcut to the object's Camera.
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject_.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position = Vector3.zero;
		/// <summary>
		/// rotation and localRotation are separate fields here, so setting one leaves the other as
		/// it was; in Unity they are linked through the hierarchy and are the same value on an
		/// object with no parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// Base of the game's scripts. Awake runs when it is added, Start before its first Update;
	/// Update, OnGUI, coroutines and invokes run each frame (see Frames).
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Frames.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Frames.FindMethod(GetType(), methodName);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = Frames.Call(this, method, value) as IEnumerator;
			if (routine == null)
			{
				return null;
			}
			return Frames.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Frames.Invoke(this, methodName, time);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4,
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect pixelRect = new Rect(0f, 0f, Screen.width, Screen.height);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// The first live camera on an object named "Main Camera".
		public static Camera main
		{
			get
			{
				// Unity's Camera.main takes the first enabled camera tagged MainCamera; this stub
				// looks the object up by the name "Main Camera" instead, with no tag and no check
				// of the camera's enabled flag.
				GameObject go = GameObject.Find("Main Camera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Unity returns null for a shader name it cannot find, but this stub makes a new
			// Shader for any name, so a Find result is never null.
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public int renderQueue = 2000;

		public Material(Shader shader)
		{
			this.shader = shader;
		}
	}

	public class Texture : Object
	{
		/// The Resources path it was loaded from, e.g. "Textures/img/img_logo-google".
		internal string path;

		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public class TextAsset : Object
	{
		internal string text_ = string.Empty;

		public string text { get { return text_; } }
	}

	public class AudioClip : Object
	{
		/// Seconds, from the file's header (0 when unknown).
		public float length;
	}

	/// Plays nothing; keeps what Unity's source would report.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		private bool playing;
		private float startTime;

		public bool isPlaying
		{
			get
			{
				if (!playing || clip == null)
				{
					return false;
				}
				return loop || Time.time - startTime < clip.length;
			}
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	/// Legacy on-screen text; drawn as a line of the draw list each frame.
	public sealed class GUIText : Behaviour
	{
		public Font font;
		public string text = string.Empty;

		private Material material_;
		public Material material
		{
			get
			{
				if (material_ == null)
				{
					material_ = new Material(Shader.Find("GUI/Text Shader"));
				}
				return material_;
			}
		}
	}
}
