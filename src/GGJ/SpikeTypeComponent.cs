/*
 * Empty marker tagging spikes so actions can find them by type.
 */
namespace GGJ
{
    public class SpikeTypeComponent : TypeComponent
    {
    }
}
