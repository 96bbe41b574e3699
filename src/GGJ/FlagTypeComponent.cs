/*
 * Empty marker on the flag, which SetFlagToMove parents to the player.
 */
namespace GGJ
{
    public class FlagTypeComponent : TypeComponent
    {
    }
}
