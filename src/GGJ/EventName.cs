/*
 * Holds a shared event name string for button clicks.
 */
namespace GGJ
{
    internal class EventName
    {
        public static string ON_BUTTON_CLICK = "ON_BUTTON_CLICK";
    }
}
