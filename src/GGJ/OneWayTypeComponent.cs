/*
 * Empty marker tagging one-way objects so actions can find them by type.
 */
namespace GGJ
{
    public class OneWayTypeComponent : TypeComponent
    {
    }
}
