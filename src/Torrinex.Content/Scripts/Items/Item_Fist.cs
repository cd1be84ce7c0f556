/*
 * Declares an item type that adds no behavior to its Item base.
 */
using Torrinex.Backend.ItemSystem;

namespace Torrinex.Core.Items
{
    public sealed class Item_Fist : Item
    {
        
    }
}
