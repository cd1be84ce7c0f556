// Stand-in for Unity: animation, particles, audio, sprites and canvases, kept as plain readable state. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();
		private readonly HashSet<string> _triggers = new HashSet<string>();

		/// <summary>The controller's layers, set by the host.</summary>
		public string[] layerNames = { "Base Layer" };

		public int GetLayerIndex(string layerName) => Array.IndexOf(layerNames, layerName);
		public void SetLayerWeight(int layerIndex, float weight) => _layerWeights[layerIndex] = weight;
		public float GetLayerWeight(int layerIndex) => _layerWeights.GetValueOrDefault(layerIndex);
		public void SetFloat(string name, float value) => _floats[name] = value;
		public float GetFloat(string name) => _floats.GetValueOrDefault(name);
		/// <summary>
		/// Triggers stay set for good in this stub; Unity clears a trigger once a transition
		/// consumes it.
		/// </summary>
		public void SetTrigger(string name) => _triggers.Add(name);

		/// <summary>For a trigger: whether it was ever set.</summary>
		public bool GetBool(string name) => _triggers.Contains(name);
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped => !isPlaying;

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		/// <summary>
		/// Only logs the clip's name; Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => Debug.Log($"sound played: {clip.name}");
	}

	public sealed class Sprite : Object
	{
	}

	public sealed class Canvas : Behaviour
	{
		public int sortingOrder;

		public static void ForceUpdateCanvases() { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
	}
}
