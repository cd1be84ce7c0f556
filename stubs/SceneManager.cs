// Stand-in for Unity's scene loading: a scene is what the host's builder for its name makes. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>The host's builder for each scene name.</summary>
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		private static string _active, _pending;

		public static Scene GetActiveScene() => new Scene { name = _active };

		public static void LoadScene(string sceneName) => _pending = sceneName;

		/// <summary>Destroys every object not kept on load, builds the scene, then wakes what it made.</summary>
		internal static void LoadPending()
		{
			if (_pending == null)
				return;
			_active = _pending;
			_pending = null;
			foreach (GameObject gameObject in EngineLoop.objects.Where(go => go.transform.parentNode is null && !go.kept).ToArray())
				Object.DestroyNow(gameObject);
			EngineLoop.loading = true;
			builders[_active]();
			EngineLoop.loading = false;
			EngineLoop.Activate();
		}
	}
}
