/*
 * Empty marker tagging platforms so actions can find them by type.
 */
namespace GGJ
{
    public class PlatformTypeComponent : TypeComponent
    {
    }
}
