/*
 * Scripted actions that change the scene when invoked. TypeObjectAction finds every object
 * carrying a given marker component and runs DoAction on each, and its nested subclasses toggle or
 * add abilities, swap movement settings or reparent objects. BlackFullScreenAction and
 * SetFlagToMove act on a single object found by type. Every lookup searches the loaded scene at
 * the moment Invoke runs.
 */
using System;
using MoreMountains.CorgiEngine;
using UnityEngine;

namespace GGJ
{
    public abstract class TypeObjectAction : ActionBase
    {
        [SerializeField] public Type TypeOfObject;
        [SerializeField] public bool includeInactive;

        public override void Invoke()
        {
            // Each match is cast to TypeComponent in the loop below, so TypeOfObject must be a
            // TypeComponent subclass. includeInactive lets disabled objects be reached as well.
            var componentArray = GameObject.FindObjectsOfType(TypeOfObject, includeInactive);

            foreach (TypeComponent component in componentArray)
            {
                DoAction(component.gameObject);
            }
        }

        protected abstract void DoAction(GameObject gameObject);

        public class ComponentAction : TypeObjectAction
        {
            [SerializeField] public Type TypeOfAbility;
            public bool Enable;

            protected override void DoAction(GameObject gameObject)
            {
                // An existing component is only toggled. A component is added only when it is
                // missing and Enable is true, and disabling a missing component does nothing.
                var comp = gameObject.GetComponent(TypeOfAbility) as MonoBehaviour;
                if (comp != null)
                {
                    comp.enabled = Enable;
                }
                else
                {
                    if (Enable)
                    {
                        gameObject.AddComponent(TypeOfAbility);
                        // A Corgi Character re-caches its abilities after the add, so the new
                        // ability is picked up.
                        if (gameObject.GetComponent<Character>() != null)
                        {
                            gameObject.GetComponent<Character>().CacheAbilities();
                        }
                        
                    }
                }
            }
        }

        public class ResetMovementAction : TypeObjectAction
        {
            public bool Enable;
            public MovementConfig MovementConfig;

            protected override void DoAction(GameObject gameObject)
            {
                var comp = gameObject.GetComponent<PlayerController>();
                // Objects without a PlayerController are skipped. Without a MovementConfig asset,
                // MoveConfig is left unchanged.
                if (comp == null) return;
                if (MovementConfig != null)
                {
                    comp.MoveConfig = MovementConfig.config;
                }
            }
        }

        public class BlackFullScreenAction : ActionBase
        {
            public bool Enable;


            public override void Invoke()
            {
                // Including inactive objects is what lets a hidden black screen be found and shown
                // again. If no such object exists, nothing happens.
                var go = GameObject.FindAnyObjectByType<BlackScreenTypeComponent>(FindObjectsInactive.Include)
                    ?.gameObject;
                go?.SetActive(Enable);
            }
        }
        

        public class SetParentAction : TypeObjectAction
        {
            [SerializeField] public Type AttachTargetObject;

            protected override void DoAction(GameObject gameObject)
            {
                // The first object of the target type becomes the parent. With no target type, the
                // object moves to the scene root. Passing true keeps its world position in both
                // cases.
                if (AttachTargetObject != null)
                {
                    var comp = GameObject.FindObjectOfType(AttachTargetObject, includeInactive) as MonoBehaviour;
                    gameObject.transform.SetParent(comp.transform, true);
                }
                else
                {
                    gameObject.transform.SetParent(null, true);
                }
            }
        }
        

        
        public class SetFlagToMove : ActionBase
        {
            public override void Invoke()
            {
                var flag = GameObject.FindObjectOfType<FlagTypeComponent>();
                // Passing false skips inactive objects, so the flag goes to an active
                // PlayerAbility_Move holder.
                var player = GameObject.FindObjectOfType<PlayerAbility_Move>(false);
                flag.gameObject.transform.SetParent(player.transform);
            }
        }
    }
}
