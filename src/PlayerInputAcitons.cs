using UnityEngine.InputSystem;

/// <summary>
/// The input actions of the GamePlay map, written by hand in place of the class Unity generates
/// from the input actions asset.
/// </summary>
public class PlayerInputAcitons
{
    public GamePlayActions GamePlay = new GamePlayActions();

    public class GamePlayActions
    {
        public InputAction Move = new InputAction("Move").With("Left", "left").With("Right", "right").With("Left", "a").With("Right", "d");
        public InputAction Jump = new InputAction("Jump", "space");
        public InputAction Pause = new InputAction("Pause", "p");
        public InputAction PauseBack = new InputAction("PauseBack", "escape");
        public InputAction UIBack = new InputAction("UIBack", "escape");
        public InputAction UISubmit = new InputAction("UISubmit", "enter");

        public void Enable()
        {
            foreach (InputAction action in All())
            {
                action.Enable();
            }
        }

        public void Disable()
        {
            foreach (InputAction action in All())
            {
                action.Disable();
            }
        }

        InputAction[] All()
        {
            return new InputAction[] { Move, Jump, Pause, PauseBack, UIBack, UISubmit };
        }
    }
}
