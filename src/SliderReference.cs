/*
 * A ButtonReference for a UI Slider: highlighting tints the slider's normal colour, and
 * MenuScript's horizontal input steps its value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderReference : ButtonReference
{
    private Slider slider;
    private static float increment = 0.05f; // Assuming they range from 0 to 1 and we want 20 ticks on the slider

    void Start()
    {
        slider = GetComponent<Slider>();
    }

    public override void Highlight()
    {
        ColorBlock c = slider.colors;
        c.normalColor = highlightColor;
        slider.colors = c;
    }
    public override void UnHighlight()
    {
        ColorBlock c = slider.colors;
        c.normalColor = new Color(1, 1, 1);
        slider.colors = c;
    }

    public void Left()
    {
        // The Slider keeps the value within its own min and max, and listeners then receive the
        // resulting value.
        slider.value -= increment;
        slider.onValueChanged.Invoke(slider.value);
    }

    public void Right()
    {
        slider.value += increment;
        slider.onValueChanged.Invoke(slider.value);
    }
}
