/*
 * The game's input actions, as the Input System generates them for its one map, Main: Move (A/D
 * and the arrows), Jump (Space), Restart (R), NextLevel (N) and SpeedUp (Left Shift, held).
 */
using UnityEngine.InputSystem;

public class InputConfig
{
    public readonly MainActions Main = new MainActions();

    public void Enable()
    {
        Main.Enable();
    }

    public void Disable()
    {
        Main.Disable();
    }

    public class MainActions
    {
        public readonly InputAction Move = new InputAction("Move", InputActionType.Value);
        public readonly InputAction Jump = new InputAction("Jump", InputActionType.Button, "<Keyboard>/space");
        public readonly InputAction Restart = new InputAction("Restart", InputActionType.Button, "<Keyboard>/r");
        public readonly InputAction NextLevel = new InputAction("NextLevel", InputActionType.Button, "<Keyboard>/n");
        public readonly InputAction SpeedUp = new InputAction("SpeedUp", InputActionType.Button, "<Keyboard>/leftShift");

        public MainActions()
        {
            Move.AddCompositeBinding("2DVector")
                .With("Left", "<Keyboard>/a").With("Right", "<Keyboard>/d")
                .With("Left", "<Keyboard>/leftArrow").With("Right", "<Keyboard>/rightArrow");
        }

        InputAction[] All => new[] { Move, Jump, Restart, NextLevel, SpeedUp };

        public void Enable()
        {
            foreach (var action in All) action.Enable();
        }

        public void Disable()
        {
            foreach (var action in All) action.Disable();
        }
    }
}
