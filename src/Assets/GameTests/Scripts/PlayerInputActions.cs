/*
 * Defines the player's input actions: Move reads W, A, S and D as one 2D vector, Interact fires on
 * E, and neither acts before Enable is called.
 */
using UnityEngine.InputSystem;

// The project's input actions: the Player map, Move from W/A/S/D and Interact on E.
public class PlayerInputActions
{
    public PlayerActions Player = new PlayerActions();

    public class PlayerActions
    {
        public InputAction Move = new InputAction("Move");
        public InputAction Interact = new InputAction("Interact", binding: "<Keyboard>/e");

        public PlayerActions()
        {
            // The part names Up, Down, Left and Right decide each key's axis and sign in the
            // vector that Move reports.
            Move.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
        }

        public void Enable()
        {
            Move.Enable();
            Interact.Enable();
        }
    }
}
