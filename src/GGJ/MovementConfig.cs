/*
 * Asset holding one PhysicsConfig, which ResetMovementAction assigns to a PlayerController.
 */
using UnityEngine;

namespace GGJ
{
    [CreateAssetMenu(menuName = "Config/MovementConfig", fileName = "MovementConfig", order = 0)]
    public class MovementConfig : ScriptableObject
    {
        public PhysicsConfig config;
    }
}
