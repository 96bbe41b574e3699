/*
 * Lazily loads the asset of type T from Resources at Data/<type name> and caches it per T. For
 * example, GlobalConfig loads from Data/GlobalConfig.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace GGJ
{
    public abstract class ScriptableObjectSingleton<T> : SerializedScriptableObject where T : ScriptableObjectSingleton<T>
    {
        static T m_Instance;

        protected static string DataPath => "Data";
        protected static string ObjectPath => typeof(T).Name;
        protected static string FinalPath => $"{DataPath}/{ObjectPath}";

        public static T inst
        {
            get
            {
                // A null result is not cached, so a missing asset is looked up again on every
                // access.
                if (m_Instance == null)
                {
                    m_Instance = Resources.Load<T>(FinalPath);
                }

                return m_Instance;
            }
        }
    }
}
