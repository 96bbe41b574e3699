/*
 * Reflection helpers that scan every loaded assembly for concrete subclasses of TypeComponent,
 * PlayerAbility or ActionBase. IsSubclassOf leaves out the base type itself, and abstract types
 * are filtered out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GGJ
{
    public static class TypeUtils
    {
        static IEnumerable<Type> GetSubTypeOf(Type type)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(type) && !t.IsAbstract);
        }

        static IEnumerable<Type> TypeComponent()
        {
            return GetSubTypeOf(typeof(TypeComponent));
        }

        static IEnumerable<Type> AbilityComponent()
        {
            return GetSubTypeOf(typeof(PlayerAbility));
        }

        static IEnumerable<Type> ActionType()
        {
            return GetSubTypeOf(typeof(ActionBase));
        }
    }
}
