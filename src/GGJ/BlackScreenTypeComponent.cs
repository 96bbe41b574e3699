/*
 * Empty marker that BlackFullScreenAction searches for to show or hide its object.
 */
namespace GGJ
{
    public class BlackScreenTypeComponent : TypeComponent
    {
    }
}
