/*
 * Wraps the PlayerInputActions: Awake creates the actions, enables the Player map and re-raises
 * each performed Interact as OnInteractAction. GetMovementPlayer reads Move and normalizes it, so
 * a diagonal (1,1) becomes about (0.707, 0.707).
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class GameInput : MonoBehaviour
{
    private PlayerInputActions playerInputActions;

    public event EventHandler OnInteractAction;

    private void Awake()
    {
        playerInputActions = new PlayerInputActions();
        playerInputActions.Player.Enable();

        playerInputActions.Player.Interact.performed += Interact_performed;
    }

    private void Interact_performed(InputAction.CallbackContext obj)
    {
        OnInteractAction?.Invoke(this, EventArgs.Empty);
    }

    public Vector2 GetMovementPlayer()
    {
        Vector2 inputVector = playerInputActions.Player.Move.ReadValue<Vector2>();

        inputVector = inputVector.normalized;

        return inputVector;
    }
}
