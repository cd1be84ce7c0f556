/*
 * Plays clips once through the AudioSource on the same object; only the instance the singleton
 * keeps fetches it in OnPostAwake.
 */
using UnityEngine;

namespace Torrinex.Backend
{
	/// <summary>
	/// Plays the game's sound effects.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public sealed class AudioManager : PersistentSingletonMonobehaviour<AudioManager>
	{
		public AudioClip sfx_shoot;

		private AudioSource _audioSource;

		protected override void OnPostAwake()
		{
			_audioSource = GetComponent<AudioSource>();
		}

		public void PlayOnce(AudioClip clip)
		{
			_audioSource.PlayOneShot(clip);
		}
	}
}
