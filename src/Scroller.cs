using UnityEngine;
using TMPro;

/// <summary>
/// Steps through a list of texts with its arrow buttons and shows the current one.
/// </summary>
public class Scroller : MonoBehaviour
{
    public string[] texts;
    public TextMeshProUGUI textObj;
    public int current;

    public void SetScroller(int value)
    {
        current = value;
    }

    public void Left()
    {
        if (current > 0)
        {
            current--;
        }
    }

    public void Right()
    {
        if (current < texts.Length - 1)
        {
            current++;
        }
    }

    protected virtual void Update()
    {
        // Redrawn each frame because current can be set from anywhere.
        textObj.text = texts[current];
    }
}
