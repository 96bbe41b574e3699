/*
 * Keeps one live instance per subclass type T. The first object to run Awake registers itself, and
 * any later copy destroys its whole GameObject. The registration is cleared when the registered
 * object is destroyed.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GGJ
{
    public class Singleton<T> : SerializedMonoBehaviour where T : Singleton<T>
    {
        static T m_Instance;
        public static T inst => m_Instance;

        protected virtual void Awake()
        {
            if (m_Instance != null && m_Instance != this)
            {
                Destroy(gameObject);
            }
            else
            {
                m_Instance = (T) this;
            }
        }

        public static bool IsInitialized => m_Instance != null;

        protected virtual void OnDestroy()
        {
            // Only the registered object clears the slot, so destroying a duplicate leaves the
            // live instance in place.
            if (m_Instance == this)
            {
                m_Instance = null;
            }
        }
    }

}
