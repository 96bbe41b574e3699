/*
 * Value type grouping a 2D physics material, linear and angular drag, and gravity.
 */
using UnityEngine;

public struct PhysicsConfig
{
    [SerializeField] public PhysicsMaterial2D Material;

    [SerializeField] public float LinearDrag;


    [SerializeField] public float AngularDrag;


    [SerializeField] public float Gravity;
}
