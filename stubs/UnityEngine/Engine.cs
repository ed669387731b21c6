// Stand-in for the Unity engine's frame loop and global state, with only the members that the
// play-scene scripts and the start call. Engine is the host's side: the start builds the scene's
// objects and drives the frames through it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Told the name of the scene to load once Application.LoadLevel takes effect.</summary>
		public static Action<string> loadScene;
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		/// <summary>Pending Invoke calls, coroutines and tweens; each returns true once it is done.</summary>
		internal static readonly List<Func<bool>> tasks = new List<Func<bool>>();
		/// <summary>Scaled seconds since the start, the clock of WaitForSeconds, Invoke and tweens.</summary>
		internal static double clock;
		internal static string sceneToLoad;

		/// <summary>Runs one frame of the given length: Start, then Update, then what has come due.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour script in scripts.ToArray())
				if (!script.started && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					CallIfThere(script, "Start");
				}
			foreach (MonoBehaviour script in scripts.ToArray())
				if (script.started && script.gameObject.activeInHierarchy)
					CallIfThere(script, "Update");
			foreach (Func<bool> task in tasks.ToArray())
				if (Run(task))
					tasks.Remove(task);
			LoadPendingScene();
		}

		/// <summary>Drops the scene's objects with their pending calls and loads the scene asked for.</summary>
		public static void LoadPendingScene()
		{
			if (sceneToLoad == null)
				return;
			string name = sceneToLoad;
			sceneToLoad = null;
			objects.Clear();
			scripts.Clear();
			tasks.Clear();
			loadScene(name);
		}

		/// <summary>Runs the action once the given scaled seconds have passed.</summary>
		internal static void After(float seconds, Action action)
		{
			double due = clock + seconds;
			tasks.Add(() =>
			{
				if (clock < due)
					return false;
				action();
				return true;
			});
		}

		/// <summary>Finds a method of the script's, private or public, or null.</summary>
		internal static MethodInfo Method(object script, string name)
		{
			return script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal static void Call(object script, MethodInfo method, object[] args = null)
		{
			method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void CallIfThere(MonoBehaviour script, string name)
		{
			MethodInfo method = Method(script, name);
			if (method != null)
				Run(() => { Call(script, method); return true; });
		}

		/// <summary>An exception in a script is logged and the frame goes on, as in the engine.</summary>
		static bool Run(Func<bool> call)
		{
			try { return call(); }
			catch (Exception e) { Debug.LogError(e.ToString()); return true; }
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>Saved ints, kept in memory for the run; an unset key reads 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.sceneToLoad = name; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		internal static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
