/*
 * Base type for scripted actions; each subclass does all its work in Invoke.
 */
namespace GGJ
{
    public abstract class ActionBase
    {
        public abstract void Invoke();
    }
}
