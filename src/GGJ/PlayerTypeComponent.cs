/*
 * Empty marker tagging the player so actions can find it by type.
 */
namespace GGJ
{
    public class PlayerTypeComponent : TypeComponent
    {
    }
}
