/*
 * Base of the abilities that any object can hold. Each reads its own input, live only while the
 * component is enabled, so disabling the component takes the ability away.
 */
using UnityEngine;

public abstract class PlayerAbility : MonoBehaviour
{
    protected InputConfig Input;

    protected virtual void Awake()
    {
        Input = new InputConfig();
    }

    void OnEnable()
    {
        Input.Enable();
    }

    protected virtual void OnDisable()
    {
        Input.Disable();
    }
}
