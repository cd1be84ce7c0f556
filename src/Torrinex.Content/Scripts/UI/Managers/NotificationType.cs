/*
 * Notification categories with fixed integer values from 0 to 4.
 */
namespace Torrinex.Core.UI
{
    public enum NotificationType
    {
        None = 0,
        Informarion = 1,
        Confirmation = 2,
        Warning = 3,
        Error = 4
    }
}
