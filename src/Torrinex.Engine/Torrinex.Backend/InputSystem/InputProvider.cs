/*
 * Reads fixed keyboard and mouse bindings from Unity's Input on each access; Jump, PrimaryUse and
 * PauseGame are true only in the frame the key or button goes down.
 */
using UnityEngine;

namespace Torrinex.Backend.InputSystem
{
	/// <summary>
	/// The player's controls read from Unity's input: keyboard and mouse.
	/// </summary>
	public sealed class InputProvider
	{
		public float RawInputX => Axis(KeyCode.A, KeyCode.D);
		public float RawInputZ => Axis(KeyCode.S, KeyCode.W);
		public bool Jump => Input.GetKeyDown(KeyCode.Space);
		public bool Sprint => Input.GetKey(KeyCode.LeftShift);
		public bool Aim => Input.GetMouseButton(1);
		public bool PrimaryUse => Input.GetMouseButtonDown(0);
		public bool PauseGame => Input.GetKeyDown(KeyCode.Escape);
		public Vector3 Cursor => Input.mousePosition;

		private static float Axis(KeyCode negative, KeyCode positive)
		{
			// Gives 1, -1 or 0; holding both keys cancels to 0.
			return (Input.GetKey(positive) ? 1f : 0f) - (Input.GetKey(negative) ? 1f : 0f);
		}
	}
}
