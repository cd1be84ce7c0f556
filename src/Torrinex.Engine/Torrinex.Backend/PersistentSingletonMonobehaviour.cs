using UnityEngine;

namespace Torrinex.Backend
{
	/// <summary>
	/// Singleton that outlives scene loads: the first instance is kept, a later duplicate destroys its game object.
	/// </summary>
	public abstract class PersistentSingletonMonobehaviour<T> : MonoBehaviour where T : PersistentSingletonMonobehaviour<T>
	{
		public static T Instance { get; private set; }

		private void Awake()
		{
			if (Instance != null && Instance != this)
			{
				Destroy(gameObject);
				return;
			}

			Instance = (T)this;
			DontDestroyOnLoad(gameObject);
			OnPostAwake();
		}

		/// <summary>
		/// Called once the instance is established.
		/// </summary>
		protected virtual void OnPostAwake()
		{ }
	}
}
