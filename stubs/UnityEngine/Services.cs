// Stand-in for the Unity engine: time, console, keys, application services, screen and attributes.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return Engine.inFixed ? Engine.fixedTime : Engine.frameTime; } }
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : Engine.frameDelta; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
		// Lines are drawn only in the editor's scene view; there is no drawing here.
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// This points at the system temp folder, not at a per-application folder as in Unity.
		/// </summary>
		public static string persistentDataPath = System.IO.Path.GetTempPath();
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Nothing is opened; the URL is only logged, whereas Unity hands it to the system.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log.Add("OpenURL " + url); }
		public static void Quit() { Engine.Log.Add("Application.Quit"); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
