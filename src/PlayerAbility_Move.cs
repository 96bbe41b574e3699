/*
 * Moves its holder along x with Main.Move; the run sound loops while it moves.
 */
using GGJ;
using UnityEngine;

public class PlayerAbility_Move : PlayerAbility
{
    public float Speed = 5;

    void Update()
    {
        var x = Input.Main.Move.ReadValue<Vector2>().x;
        if (Mathf.Abs(x) < 0.1f)
        {
            AudioManager.StopRunSound();
            return;
        }
        transform.position += new Vector3(x * Speed * Time.deltaTime, 0, 0);
        AudioManager.PlayRunSound();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        AudioManager.StopRunSound();
    }
}
