/*
 * Flips or sets a boolean and swaps the image's sprite to match, so the state and the shown sprite
 * always change together.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomToggle : MonoBehaviour
{
    public bool on;

    [SerializeField] private Sprite onImage;
    [SerializeField] private Sprite offImage;
    [SerializeField] private Image button;
    
    public void OnClick()
    {
        on = !on;
        if (on)
        {
            button.sprite = onImage;
        }
        else
        {
            button.sprite = offImage;
        }
    }

    /// <summary>
    /// Sets the state without flipping, so repeating a value leaves it unchanged.
    /// </summary>
    public void SetToggle(bool value)
    {
        on = value;
        if (on)
        {
            button.sprite = onImage;
        }
        else
        {
            button.sprite = offImage;
        }
    }
}
