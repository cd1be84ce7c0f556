// Stand-in for Unity: the frame loop, time, input, logging and the engine's services. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>What Unity's player does each frame; the host calls <see cref="Step"/>.</summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
		internal static bool loading;

		public static void Step(float frameTime)
		{
			Time.unscaledDeltaTime = frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			MonoBehaviour[] ordered = Ordered();
			foreach (MonoBehaviour behaviour in ordered.Where(b => b.enabledState && !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			Send(ordered, "Update");
			foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToArray())
			{
				invokes.Remove(invoke);
				if (invoke.target)
					invoke.target.Send(invoke.method);
			}
			foreach (var coroutine in coroutines.ToArray())
			{
				if (!coroutine.owner.enabledState || !coroutine.routine.MoveNext())
					coroutines.Remove(coroutine);
			}
			LeanTween.Update(frameTime);
			// Physics runs once per frame in this stub, with the frame's scaled delta and after
			// Update and coroutines; Unity steps physics on its fixed timestep before Update.
			Physics.Simulate(Time.deltaTime);
			Send(ordered, "LateUpdate");
			Input.EndFrame();
			SceneManager.LoadPending();
			foreach (var destroy in destroys.Where(d => d.due <= Time.time).ToArray())
			{
				destroys.Remove(destroy);
				Object.DestroyNow(destroy.target);
			}
		}

		/// <summary>Destroys everything, kept objects too, and starts time again: a fresh player.</summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in objects.Where(go => go.transform.parentNode is null).ToArray())
				Object.DestroyNow(gameObject);
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			LeanTween.tweens.Clear();
			Physics.touching.Clear();
			Input.EndFrame();
			Input.held.Clear();
			Time.time = 0f;
			Time.timeScale = 1f;
		}

		/// <summary>Awake and OnEnable for what a scene load made, in execution order.</summary>
		internal static void Activate()
		{
			foreach (MonoBehaviour behaviour in Ordered())
				behaviour.Sync();
		}

		private static readonly Dictionary<Type, int> _executionOrders = new Dictionary<Type, int>();

		private static MonoBehaviour[] Ordered() => behaviours.OrderBy(b => ExecutionOrder(b.GetType())).ToArray();

		private static int ExecutionOrder(Type type)
		{
			if (!_executionOrders.TryGetValue(type, out int order))
				_executionOrders[type] = order = type.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0;
			return order;
		}

		private static void Send(MonoBehaviour[] ordered, string message)
		{
			foreach (MonoBehaviour behaviour in ordered)
			{
				if (behaviour.started && behaviour.enabledState)
					behaviour.Send(message);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>
	/// Only the keys the game reads exist here; Unity's KeyCode has many more values.
	/// </summary>
	public enum KeyCode { None, Space, A, D, S, W, LeftShift, Escape, Mouse0, Mouse1 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static Vector2 mouseScrollDelta { get; set; }

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

		/// <summary>The host holds or releases a key; a key newly held is down for the next frame.</summary>
		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (!isHeld)
				held.Remove(key);
			else if (held.Add(key))
				_down.Add(key);
		}

		internal static void EndFrame()
		{
			_down.Clear();
			mouseScrollDelta = default;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine($"Warning: {message}");
		public static void LogError(object message) => Console.WriteLine($"Error: {message}");
	}

	public static class Application
	{
		public static event Action quitting;
		/// <summary>
		/// Only raises quitting; Unity's player also shuts down.
		/// </summary>
		public static void Quit() => quitting?.Invoke();
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object => _assets.GetValueOrDefault(path) as T;

		/// <summary>The host registers an asset file; Load takes its path without the extension. A game object becomes a prefab outside the scene.</summary>
		public static void Register(string path, Object asset)
		{
			_assets[Path.ChangeExtension(path, null)] = asset;
			if (asset is GameObject prefab)
				Unlist(prefab);
		}

		private static void Unlist(GameObject gameObject)
		{
			EngineLoop.objects.Remove(gameObject);
			EngineLoop.behaviours.RemoveAll(b => b.gameObject == gameObject);
			foreach (Transform child in gameObject.transform.children)
				Unlist(child.gameObject);
		}
	}

	public static class QualitySettings
	{
		private static int _level;

		public static int shadowCascades { get; set; }
		public static float shadowDistance { get; set; }

		public static void SetQualityLevel(int index) => _level = index;
		public static int GetQualityLevel() => _level;
	}
}
