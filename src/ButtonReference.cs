using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Menu button with links to its neighbours for keyboard or pad navigation, and manual highlight
/// states.
/// </summary>
public class ButtonReference : MonoBehaviour
{
    // buttons should reference their upper lower left and right buttons so the up and down and left and right buttons work 
    public ButtonReference top;
    public ButtonReference bottom;
    public ButtonReference left;
    public ButtonReference right;

    protected static Color highlightColor = new Color(0.7058824f, 0.7058824f, 0.7058824f);
    protected static Color activeColor = new Color(0.54901963f, 0.54901963f, 0.54901963f);

    private Button button;

    private void Start()
    {
        // Fetched in Start, so the methods below do nothing until then and on objects with no
        // Button.
        button = GetComponent<Button>();
    }

    public virtual void Highlight()
    {
        if (button == null)
        {
            return;
        }
        // ColorBlock is a struct, so it must be copied, changed and assigned back for the change
        // to apply.
        ColorBlock colors = button.colors; // Create a new ColorBlock instance
        colors.normalColor = highlightColor; // Modify the normal color
        button.colors = colors; // Reassign the modified ColorBlock to button.colors
    }

    public virtual void UnHighlight()
    {
        if (button == null)
        {
            return;
        }
        ColorBlock colors = button.colors;
        colors.normalColor = new Color(1, 1, 1);
        button.colors = colors;
    }

    public virtual void ButtonDown()
    {
        if (button == null)
        {
            return;
        }
        ColorBlock colors = button.colors;
        colors.normalColor = activeColor;
        button.colors = colors;
    }

    public virtual void ButtonUp()
    {
        if (button == null)
        {
            return;
        }
        // Update normal as active is gone as well
        Highlight();
        // Button Action
        button.onClick.Invoke();
    }
}
