/*
 * Stand-in for Corgi Engine (MoreMountains.CorgiEngine): only Character, which records the
 * behaviours its object holds when it starts and whenever CacheAbilities is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Character : MonoBehaviour
    {
        public List<MonoBehaviour> CharacterAbilities = new List<MonoBehaviour>();

        protected virtual void Awake() => CacheAbilities();

        public void CacheAbilities() => CharacterAbilities = new List<MonoBehaviour>(GetComponents<MonoBehaviour>());
    }
}
