/*
 * Asset holding one set of 2D physics and movement values, created from the
 * ScriptableObject/MovementConfig menu; the nested Config struct is serializable so its fields can
 * be edited on the asset.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.PlayerLoop;

[CreateAssetMenu(fileName = "MovementConfig", menuName = "ScriptableObject/MovementConfig")]
public class MovementConfig : SerializedScriptableObject
{
    [Serializable]
    public struct Config
    {
        [SerializeField]
        public PhysicsMaterial2D Material;//摩擦力
        [SerializeField]
        public float LinearDrag;//线性阻力
        [SerializeField]
        public float AngularDrag;//角阻力
        [SerializeField]
        public float Gravity;//重力
        [SerializeField]
        public float JumpGravity;//跳跃重力
        [SerializeField]
        public float MaxMoveSpeed;//最快移动速度
        [SerializeField]
        public float InputForce;//移动输入的力
        [SerializeField]
        public float JumpForce;//跳跃输入的力
        [SerializeField]
        public float MoveDrag;//移动阻力
        /// <summary>
        /// Chooses whether the rigidbody is dynamic, kinematic or static.
        /// </summary>
        [SerializeField]
        public RigidbodyType2D Type;//刚体类型
    }
    
    [SerializeField]
    public Config config;
}
