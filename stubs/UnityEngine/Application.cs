// Stand-in for the Unity engine (UnityEngine): application, input, log, camera, animator and the
// Android bridge, only what the game's scripts call. It is not Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public static class Application
	{
		static string dataPath = Path.GetFullPath("PersistentData");

		// Settable for the host (stand-in only); made when first asked for, as on a device.
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		// Set by the host when it builds a scene.
		public static string loadedLevelName = "";

		// Stand-in only: the level asked for, built by the host after the frame.
		public static string levelToLoad;

		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		// No browser here: the link is printed.
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		// Stand-in only: set by the host; mouseUp and keyDown last one frame.
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseUp;
		public static KeyCode keyDown;

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class Camera
	{
		public static Camera main = new Camera();

		// One world unit is 100 screen pixels; the screen's bottom left is the world's origin.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position / 100f;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			bools.TryGetValue(name, out value);
			return value;
		}
	}

	/// <summary>
	/// There is no Android here: each call prints the class, the method and its arguments. A call
	/// typed AndroidJavaObject returns an object that stands for the Java value, one typed string
	/// the field's or method's name.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly string value;

		public AndroidJavaObject(string className, params object[] args)
		{
			value = className;
		}

		public void Call(string methodName, params object[] args) { Answer<AndroidJavaObject>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, null); }

		T Answer<T>(string name, object[] args)
		{
			string call = value + "." + name + (args == null ? "" : "(" + string.Join(", ", args) + ")");
			Debug.Log("Android: " + call);
			return (T)(typeof(T) == typeof(string) ? (object)name : new AndroidJavaObject(call));
		}

		public override string ToString() { return value; }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
