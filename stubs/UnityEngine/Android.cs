// Stand-in for the Unity engine: the Java bridge. The activity behind it is the device stand-in (Device).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Answer(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Convert<T>(Answer(methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return Convert<T>(Device.activity);
			}
			Device.Log("no static field " + className + "." + fieldName);
			return default(T);
		}

		private object Answer(string methodName, object[] args)
		{
			if (ReferenceEquals(this, Device.activity))
			{
				return Device.Answer(methodName, args ?? new object[0]);
			}
			// An unknown method is only logged here and gives null or default; Unity throws an
			// AndroidJavaException.
			Device.Log("no method " + className + "." + methodName);
			return null;
		}

		internal static T Convert<T>(object value)
		{
			if (value == null)
			{
				return default(T);
			}
			if (value is T)
			{
				return (T)value;
			}
			return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}
}
