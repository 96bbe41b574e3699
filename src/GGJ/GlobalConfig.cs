/*
 * An empty config asset reached through inst, loaded from Data/GlobalConfig.
 */
namespace GGJ
{
    public class GlobalConfig : ScriptableObjectSingleton<GlobalConfig>
    {
    }
}
