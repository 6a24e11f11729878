/*
 * On Start, copies the assigned sprite onto the target button's image, but only when both
 * references are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonImageSetter : MonoBehaviour
{
    [SerializeField] private Button targetButton;
    [SerializeField] private Sprite buttonImage;
    private void Start()
    {
        // Ensure the button and sprite are assigned
        if (targetButton != null && buttonImage != null)
        {
            targetButton.image.sprite = buttonImage;
        }
    }
}
