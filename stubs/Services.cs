// Stand-in for the Unity engine's services (UnityEngine): time, input, scenes, prefs, resources, log,
// screen, cameras and ray picks. Input.Press and Input.Click are the host's calls, not Unity's API.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { C, Escape }

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouseDown;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		// Host: holds the key down for the next frame.
		public static void Press(KeyCode key)
		{
			keys.Add(key);
		}

		// Host: holds mouse button 0 down at that screen point for the next frame.
		public static void Click(Vector3 position)
		{
			mousePosition = position;
			mouseDown = true;
		}

		internal static void Clear(bool mouseToo)
		{
			keys.Clear();
			mouseDown = false;
			if (mouseToo) mousePosition = new Vector3();
		}
	}

	public static class Application
	{
		// Set by the host for the scene it builds, and by LoadLevel.
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Debug.Log("LoadLevel " + index);
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Resources
	{
		// A blank asset of that name.
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class Camera : Behaviour
	{
		// The enabled camera on the first active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				GameObject o = GameObject.FindWithTag("MainCamera");
				Camera camera = o ? o.GetComponent<Camera>() : null;
				return camera && camera.enabled ? camera : null;
			}
		}

		// Straight ahead (+z) from the screen point, one pixel a unit.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest enabled collider on an active object whose box (position, size localScale) the ray crosses.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject o in Engine.objects)
			{
				Collider collider = o.GetComponent<Collider>();
				if (!o.activeInHierarchy || !collider || !collider.enabled) continue;
				float distance = Crossing(ray, o.transform.position, o.transform.localScale);
				if (distance >= 0 && distance < nearest)
				{
					nearest = distance;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}

		// How far along the ray it enters the box, or -1 when it misses.
		static float Crossing(Ray ray, Vector3 center, Vector3 size)
		{
			float enter = 0, exit = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				float from = ray.origin[axis], step = ray.direction[axis];
				float low = center[axis] - Math.Abs(size[axis]) / 2, high = center[axis] + Math.Abs(size[axis]) / 2;
				if (step == 0)
				{
					if (from < low || from > high) return -1;
					continue;
				}
				float a = (low - from) / step, b = (high - from) / step;
				enter = Math.Max(enter, Math.Min(a, b));
				exit = Math.Min(exit, Math.Max(a, b));
			}
			return enter <= exit ? enter : -1;
		}
	}
}
