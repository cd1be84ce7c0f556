/*
 * Consumes the item to unlock double jump for the Player passed as context, then shows a
 * notification, removes the selected inventory entry and destroys its own object. If the unlock is
 * refused, it returns false and keeps the item. A context that is not a Player throws inside the
 * try, and that exception is logged and also returns false.
 */
using System;
using UnityEngine;
using Torrinex.Backend.ItemSystem;
using Torrinex.Core.PlayerCore;
using Torrinex.Core.UI;

namespace Torrinex.Core.Items
{
    public sealed class Item_Boots : Item
    {
        public override bool Use(object context)
        {
            try
            {
                Player player = context as Player;
                bool unlocked = player.abilityCatalog.UnlockAbility("double-jump");
                if (unlocked)
                {
                    NotificationManager.Instance.Push("Double jump unlocked!", NotificationType.None);
                    player.inventory.RemoveSelectedItem();
                    Destroy(gameObject);
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }
            
            return false;
        }
    }
}
