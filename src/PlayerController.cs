/*
 * Applies MoveConfig to the player's Rigidbody2D, and ends the level when the player touches the
 * flag (victory) or a spike (game over), playing the win or game-over sound once.
 */
using GGJ;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PhysicsConfig MoveConfig;
    bool ended;

    void Update()
    {
        var body = GetComponent<Rigidbody2D>();
        body.sharedMaterial = MoveConfig.Material;
        body.drag = MoveConfig.LinearDrag;
        body.angularDrag = MoveConfig.AngularDrag;
        body.gravityScale = MoveConfig.Gravity;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (ended) return;
        if (other.GetComponent<FlagTypeComponent>() != null)
        {
            ended = true;
            AudioManager.PlayWinSound();
            FindObjectOfType<LevelScriptBase>().OnLevelVictory();
        }
        else if (other.GetComponent<SpikeTypeComponent>() != null)
        {
            ended = true;
            AudioManager.PlayGameOverSound();
            FindObjectOfType<LevelScriptBase>().OnLevelGameOver();
        }
    }
}
