/*
 * Main.Jump pushes its holder's Rigidbody2D up, if it has one, and plays the jump sound.
 */
using GGJ;
using UnityEngine;

public class PlayerAbility_Jump : PlayerAbility
{
    public float JumpSpeed = 8;

    protected override void Awake()
    {
        base.Awake();
        Input.Main.Jump.performed += _ =>
        {
            var body = GetComponent<Rigidbody2D>();
            if (body != null)
            {
                body.velocity = new Vector2(body.velocity.x, JumpSpeed);
            }
            AudioManager.PlayJumpSound();
        };
    }
}
