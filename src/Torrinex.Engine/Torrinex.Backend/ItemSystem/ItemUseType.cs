namespace Torrinex.Backend.ItemSystem
{
	/// <summary>
	/// How an item is used: aimed and held in hand, or passively.
	/// </summary>
	public enum ItemUseType
	{
		Aiming,
		Passive
	}
}
