// Stand-in for the Unity engine, which can't be had here: the members the game calls, plus the
// host's part that Unity plays (the coroutine clock, loading prefabs, what the editor draws). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying;

		// Host's part: the scene's objects are no longer found and nothing waiting in it resumes.
		public static void UnloadScene()
		{
			GameObject.scene.Clear();
			Time.waiting.Clear();
		}
	}

	public static class Time
	{
		public static float time;
		internal static List<(float due, IEnumerator routine)> waiting = new List<(float, IEnumerator)>();

		// Runs the coroutine up to its next yield, then waits for its WaitForSeconds.
		internal static void Run(IEnumerator routine)
		{
			if(routine.MoveNext())
				waiting.Add((time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), routine));
		}

		// Host's part: moves the clock on and resumes, in time order, what falls due meanwhile.
		public static void Advance(float seconds)
		{
			float end = time + seconds;
			while(true)
			{
				int next = -1;
				for(int i = 0; i < waiting.Count; i++)
					if(waiting[i].due <= end && (next < 0 || waiting[i].due < waiting[next].due)) next = i;
				if(next < 0) break;
				(float due, IEnumerator routine) = waiting[next];
				waiting.RemoveAt(next);
				time = due;
				Run(routine);
			}
			time = end;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Gizmos
	{
		public static Color color;
		// Host's part: every cube drawn, with its colour, for the editor to show.
		public static List<(Vector3 center, Vector3 size, Color color)> cubes = new List<(Vector3, Vector3, Color)>();

		public static void DrawCube(Vector3 center, Vector3 size) { cubes.Add((center, size, color)); }
	}

	// A prefab is the plain file Resources/<path>.txt beside the program, one line an object: its path
	// under the root ("." for the root), then the type names of its components.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if(!File.Exists(file)) return null;
			GameObject root = new GameObject(Path.GetFileName(path), false);
			foreach(string line in File.ReadAllLines(file))
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if(words.Length == 0) continue;
				Transform t = root.transform;
				foreach(string part in words[0].Split('/', StringSplitOptions.RemoveEmptyEntries))
				{
					if(part == ".") continue;
					Transform child = t.FindChild(part);
					if(!child) { child = new GameObject(part, false).transform; child.parent = t; }
					t = child;
				}
				for(int i = 1; i < words.Length; i++)
					t.gameObject.Attach((Component)Activator.CreateInstance(ComponentType(words[i])));
			}
			return root;
		}

		static Type ComponentType(string name)
		{
			foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if(t != null) return t;
			}
			throw new ArgumentException("No component type " + name);
		}
	}

	public class RuntimeAnimatorController : Object { }

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool logWarnings = true;
		// Host's part: the triggers set, in order.
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class AnimationEvent
	{
		public string stringParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;
	}

	public class Rigidbody2D : Component { }

	public class TextMesh : Component
	{
		public string text;
	}
}
