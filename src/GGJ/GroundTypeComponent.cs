/*
 * Empty marker tagging ground objects so actions can find them by type.
 */
namespace GGJ
{
    public class GroundTypeComponent : TypeComponent
    {
    }
}
