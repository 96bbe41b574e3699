/*
 * Stand-in for Odin Inspector (Sirenix.OdinInspector): its serialized base classes, which here add
 * nothing to Unity's own.
 */
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : MonoBehaviour
    {
    }

    public class SerializedScriptableObject : ScriptableObject
    {
    }
}
