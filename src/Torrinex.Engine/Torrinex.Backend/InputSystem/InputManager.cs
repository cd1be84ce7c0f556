namespace Torrinex.Backend.InputSystem
{
	/// <summary>
	/// Entry point of the game's input.
	/// </summary>
	public static class InputManager
	{
		public static InputProvider InputProvider { get; } = new InputProvider();
	}
}
