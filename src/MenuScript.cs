/*
 * Lets a keyboard or controller move a highlight across a graph of ButtonReference objects, each
 * naming its top, bottom, left and right neighbour, and press the highlighted one with Submit. The
 * arrays are indexed by currentMenu, so each menu has its own default, Cancel and Pause button,
 * and SwitchMenu moves between them. A held direction steps once at once, again after 0.4 s, then
 * every 0.1 s. Timing uses real time, so it works while timeScale is 0. Setting game to true stops
 * arrow navigation but not Submit, Cancel or Pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public bool game;
    public ButtonReference currentButton;
    [SerializeField] private CursorHider cursorHider;
    [SerializeField] private ButtonReference[] menuDefaultButtons;
    [SerializeField] private ButtonReference[] cancelButtons;
    [SerializeField] private ButtonReference[] pauseButtons;
    public int currentMenu;
    [SerializeField] private AudioSource buttonSound;

    void Start()
    {
        // menuDefaultButtons must hold an entry for whatever currentMenu is when Start runs.
        currentButton = menuDefaultButtons[currentMenu];
    }

    void Update()
    {
        Submit();
        Cancel();
        Pause();
        Vertical();
        Horizontal();
    }
    
    private void Submit()
    {
        // Sliders are skipped here because they respond to horizontal input instead of a press.
        if (Input.GetButtonDown("Submit") && !(currentButton is SliderReference))
        {
            currentButton.ButtonDown();
        }

        if (Input.GetButtonUp("Submit") && !(currentButton is SliderReference))
        {
            currentButton.ButtonUp();
        }
    }

    private void Cancel()
    {
        // A null entry means that menu has no Cancel action; otherwise the button gets a press and
        // a release as if clicked.
        if (Input.GetButtonDown("Cancel") && cancelButtons[currentMenu] != null)
        {
            cancelButtons[currentMenu].ButtonDown();
        }
        if (Input.GetButtonUp("Cancel") && cancelButtons[currentMenu] != null)
        {
            cancelButtons[currentMenu].ButtonUp();
            // Unhighlighted after release unless it is also the navigation focus, so a shortcut
            // press leaves no stray highlight.
            if(cancelButtons[currentMenu] != currentButton)
            {
                cancelButtons[currentMenu].UnHighlight();
            }
        }
    }

    private void Pause()
    {
        if (Input.GetButtonDown("Pause") && pauseButtons[currentMenu] != null)
        {
            pauseButtons[currentMenu].ButtonDown();
        }
        if (Input.GetButtonUp("Pause") && pauseButtons[currentMenu] != null)
        {
            pauseButtons[currentMenu].ButtonUp();
            if (pauseButtons[currentMenu] != currentButton)
            {
                pauseButtons[currentMenu].UnHighlight();
            }
        }
    }

    private float lastVerticalTime = -1;
    private float lastHorizontalTime = -1;
    /// <summary>
    /// Seconds a direction must be held before its first repeat.
    /// </summary>
    private static float firstCooldown = 0.4f;
    /// <summary>
    /// Seconds between later repeats, once a held direction has repeated once.
    /// </summary>
    private static float secondCooldown = 0.1f;
    /// <summary>
    /// Axis magnitudes under this count as released and reset the repeat state; a value of exactly
    /// 0.2 or -0.2 neither moves nor resets.
    /// </summary>
    private static float deadzone = 0.2f;

    private bool secondaryVertical = false;
    /// <summary>
    /// firstX is set after the initial step and secondaryX after the first repeat; secondaryX makes
    /// CanX use the shorter cooldown.
    /// </summary>
    private bool firstVertical = false;
    private bool secondaryHorizontal = false;
    private bool firstHorizontal = false;
    private void Vertical()
    {
        if (game) { return; }
        float axis = Input.GetAxisRaw("VerticalMenu");
        // Letting go resets the state, and lastVerticalTime of -1 makes the next push move
        // immediately.
        if (axis < deadzone && axis > -deadzone) 
        {
            firstVertical = false;
            secondaryVertical = false;
            lastVerticalTime = -1;
            return;
        }
        // Negative axis moves to the top neighbour and positive to the bottom one. Held from t=10
        // s, steps come at 10, just after 10.4 (secondary starts), then 10.5, 10.6 and so on.
        if (CanVertical() && axis < -deadzone)
        {
            if(currentButton.top != null)
            {
                Up();
                lastVerticalTime = Time.realtimeSinceStartup;
                if (!firstVertical && !secondaryVertical)
                {
                    firstVertical = true;
                }
                else if (firstVertical)
                {
                    firstVertical = false;
                    secondaryVertical = true;
                }
            }
            else
            {
                // With no neighbour the focus stays and is re-highlighted; the timer is not
                // touched, so this repeats every frame while held.
                currentButton.Highlight();
            }
        }
        else if (CanVertical() && axis > deadzone)
        {
            if (currentButton.bottom != null)
            {
                Down();
                lastVerticalTime = Time.realtimeSinceStartup;
                if (!firstVertical && !secondaryVertical)
                {
                    firstVertical = true;
                }
                else if (firstVertical)
                {
                    firstVertical = false;
                    secondaryVertical = true;
                }
            }
            else
            {
                currentButton.Highlight();
            }
        }
    }
    private void Horizontal()
    {
        if (game) { return; }
        float axis = Input.GetAxisRaw("HorizontalMenu");
        if (axis < deadzone && axis > -deadzone)
        {
            firstHorizontal = false;
            secondaryHorizontal = false;
            lastHorizontalTime = -1;
            return;
        }
        // A focused slider takes left and right as value steps with the same repeat timing as
        // moves, so holding a direction keeps stepping it.
        if (CanHorizontal() && axis < -deadzone)
        {
            // These now exist for sliders, I didn't want to commit resources to figure out a slider adjuster script
            // I figured it wouldn't be worth the effort for just the settings page
            if (currentButton is SliderReference)
            {
                ((SliderReference)currentButton).Left();
                lastHorizontalTime = Time.realtimeSinceStartup;
                if (!firstHorizontal && !secondaryHorizontal)
                {
                    firstHorizontal = true;
                }
                else if (firstHorizontal)
                {
                    firstHorizontal = false;
                    secondaryHorizontal = true;
                }
            }
            else if (currentButton.left != null)
            {
                Left();
                lastHorizontalTime = Time.realtimeSinceStartup;
                if (!firstHorizontal && !secondaryHorizontal)
                {
                    firstHorizontal = true;
                }
                else if (firstHorizontal)
                {
                    firstHorizontal = false;
                    secondaryHorizontal = true;
                }
            }
            else
            {
                currentButton.Highlight();
            }
        }
        else if (CanHorizontal() && axis > deadzone)
        {
            if(currentButton is SliderReference)
            {
                ((SliderReference)currentButton).Right();
                lastHorizontalTime = Time.realtimeSinceStartup;
                if (!firstHorizontal && !secondaryHorizontal)
                {
                    firstHorizontal = true;
                }
                else if (firstHorizontal)
                {
                    firstHorizontal = false;
                    secondaryHorizontal = true;
                }
            }
            else if (currentButton.right != null)
            {
                Right();
                lastHorizontalTime = Time.realtimeSinceStartup;
                if (!firstHorizontal && !secondaryHorizontal)
                {
                    firstHorizontal = true;
                }
                else if (firstHorizontal)
                {
                    firstHorizontal = false;
                    secondaryHorizontal = true;
                }
            }
            else
            {
                currentButton.Highlight();
            }
        }

    }

    public bool CanVertical()
    {
        if (!secondaryVertical)
        {
            // After a reset lastVerticalTime is -1, so -0.6 is below the current time and the
            // first step always passes.
            if(lastVerticalTime + firstCooldown < Time.realtimeSinceStartup)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (lastVerticalTime + secondCooldown < Time.realtimeSinceStartup)
            {
                return true;
            }
            return false;
        }
    }

    public bool CanHorizontal()
    {
        if (!secondaryHorizontal)
        {
            if (lastHorizontalTime + firstCooldown < Time.realtimeSinceStartup)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (lastHorizontalTime + secondCooldown < Time.realtimeSinceStartup)
            {
                return true;
            }
            return false;
        }
    }

    public void Up()
    {
        buttonSound.Play();
        currentButton.UnHighlight();
        // Precondition: currentButton.top is not null; Vertical checks this before calling.
        currentButton = currentButton.top;
        currentButton.Highlight();
        cursorHider.LockCursor();
    }
    public void Down()
    {
        buttonSound.Play();
        currentButton.UnHighlight();
        currentButton = currentButton.bottom;
        currentButton.Highlight();
        cursorHider.LockCursor();
    }

    public void Left()
    {
        buttonSound.Play();
        currentButton.UnHighlight();
        currentButton = currentButton.left;
        currentButton.Highlight();
        cursorHider.LockCursor();
    }
    public void Right()
    {
        buttonSound.Play();
        currentButton.UnHighlight();
        currentButton = currentButton.right;
        currentButton.Highlight();
        cursorHider.LockCursor();
    }

    public void SwitchMenu(int menu)
    {
        // An index past the end of menuDefaultButtons is ignored, leaving menu and focus
        // unchanged; the new default button is not highlighted here.
        if(menu >= menuDefaultButtons.Length) { return; }
        currentButton.UnHighlight();
        currentMenu = menu;
        currentButton = menuDefaultButtons[menu];
    }
    public void SwitchMenu0()
    {
        SwitchMenu(0);
    }
    public void SwitchMenu1()
    {
        SwitchMenu(1);
    }
    public void SwitchMenu2()
    {
        SwitchMenu(2);
    }
    public void SwitchMenu3()
    {
        SwitchMenu(3);
    }

    public void SetGameFalse()
    {
        game = false;
    }
    public void SetGameTrue()
    {
        game = true;
    }

    public void SetButtonDefault()
    {
        // Unlike SwitchMenu, this does not unhighlight the previous button.
        currentButton = menuDefaultButtons[currentMenu];
    }
}
