/*
 * Holds the single in-game UI controller. It shows the selector HUD over the object in view, runs
 * the pause menu, drives the full-screen fade overlay, plays the end-of-day results tally, and
 * enters and leaves cinematic mode. Most UI elements are looked up by child name under this
 * transform on each call. BlockAllControls saves the player's look and move flags and
 * ReleaseAllControls restores them, so a release returns what the last block saved; pause,
 * cleaning and results all go through this pair. Update reads m_paused and IsCinematicModeOn to
 * decide whether Escape resumes, pauses or does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using PixelCrushers.DialogueSystem;

public class CanvasManager : MonoBehaviour {
    public static CanvasManager
        instance { get; private set; }

    public bool                    m_paused;                   //Wether the game is paused or not
    public bool                    IsCinematicModeOn;          //Wether the cinematic mode is on or not

    private RectTransform          m_selectorHUD;              //Hud of the selection of object
    private Canvas                 m_canvas;                   //Canvas
    private Rect                   m_canvasRect;               //Rect of canvas
    
    private bool                   m_defaultCanPlayerMove;
    private bool                   m_oldPreventFromLooking;
    private bool                   m_oldPreventFromMoving;

    private void Awake()
    {
        // A second instance destroys its own object and leaves the first as instance, so only one
        // controller answers calls.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    // Use this for initialization
    void Start () {
        m_canvas = GetComponent<Canvas>();
        m_canvasRect = m_canvas.GetComponent<RectTransform>().rect;
        // m_selectorHUD stays null when there is no SelectorHUD child; HideSelectorHUD checks for
        // that.
        m_selectorHUD = transform.FindChild("SelectorHUD") == null ? null : transform.FindChild("SelectorHUD").GetComponent<RectTransform>();
        HideSelectorHUD();
    }

    public void ShowSelectorHUD(UsableCustom a_usable)
    {
        string useableName = a_usable.GetName();
        m_selectorHUD.transform.FindChild("Name").GetComponent<Text>().text = useableName;
        // Each character of the name becomes an underscore, plus one more, so "Lamp" gives five
        // underscores as an underline.
        m_selectorHUD.transform.FindChild("Line").GetComponent<Text>().text = Regex.Replace(useableName, ".", "_") + "_";
        m_selectorHUD.transform.FindChild("Action").GetComponent<Text>().text = "[LMB] " + a_usable.overrideUseMessage;

        // When there is no InventoryManager, ActionWithItem keeps whatever text it last had, and
        // that text still counts toward the width below.
        if (InventoryManager.instance != null)
        {
            if (InventoryManager.instance.m_currentItem != null)
            {
                if (a_usable.IsInteractableWithCurrentItem())
                {
                    m_selectorHUD.transform.FindChild("ActionWithItem").GetComponent<Text>().color = Color.white;
                }
                else 
                {
                    m_selectorHUD.transform.FindChild("ActionWithItem").GetComponent<Text>().color = Color.red;
                }
                m_selectorHUD.transform.FindChild("ActionWithItem").GetComponent<Text>().text = "[RMB] Use '" + InventoryManager.instance.m_currentItem.m_name + "'";
            }
            else
            {
                m_selectorHUD.transform.FindChild("ActionWithItem").GetComponent<Text>().text = string.Empty;
            }
        }

        int firstLine = m_selectorHUD.transform.FindChild("Action").GetComponent<Text>().text.Length;
        int secondLine = m_selectorHUD.transform.FindChild("ActionWithItem").GetComponent<Text>().text.Length;
        int thirdLine = (int)(a_usable.GetName().Length * 1.4f);

        // Width is the longest of the two action texts and 1.4 times the name length, times 20,
        // plus 40. For "[LMB] Open" (10 chars), an empty item line and "Lamp" (4 * 1.4 = 5), it is
        // 10 * 20 + 40 = 240. Height is 172 with an item held, else 135.
        m_selectorHUD.transform.FindChild("BG").GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Max(firstLine, Mathf.Max(secondLine, thirdLine)) * 20 + 40 , (InventoryManager.instance != null && InventoryManager.instance.m_currentItem != null ? 172f : 135f)) ;
        
        UpdateSelectHUDLocation(a_usable);
        m_selectorHUD.GetComponent<CanvasGroup>().alpha = 1;
    }

    public void UpdateSelectHUDLocation(UsableCustom a_usable)
    {
        m_selectorHUD.anchoredPosition = GetViewportPointFromWorld(a_usable.transform.position);
    }

    // Update is called once per frame
    void Update () {
        if (m_paused)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // ReleaseAllControls also sets Time.timeScale back to 1 and restores the look and
                // move flags saved when the pause began.
                ReleaseAllControls();
                m_paused = false;
                transform.FindChild("Pause").GetComponent<CanvasGroup>().alpha = 0;
                Time.timeScale = 1;
                DialogueManager.Unpause(); 
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                Application.Quit();
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                // Time scale and dialogue are restored before the scene reload, and all
                // PlayerPrefs are erased, so progress is not kept.
                Time.timeScale = 1;
                DialogueManager.Unpause();

                PlayerPrefs.DeleteAll();
                Application.LoadLevel("Fire");
            }
        } 
        else if(!IsCinematicModeOn)
        {
            // Escape is ignored while the inventory is open; while cleaning, it cancels the
            // cleaning instead of pausing.
            if (!FindObjectOfType<InventoryUI>().m_visible && Input.GetKeyDown(KeyCode.Escape))
            {
                if (!CleaningManager.instance.m_cleaning)
                {
                    BlockAllControls();
                    m_paused = true;
                    transform.FindChild("Pause").GetComponent<CanvasGroup>().alpha = 1;
                    // Time is slowed to almost nothing rather than to 0, so scaled-time fades and
                    // waits barely advance while paused.
                    Time.timeScale = 0.00001f;
                    DialogueManager.Pause();
                }
                else
                {
                    CleaningManager.instance.CancelCleaning();
                }
            }
        }

    }
    
    public void UpdateSubtitleLocation(LantemexSubtitleControls a_subtitle)
    {
        // Subtitles without a speaker keep their current position.
        if (a_subtitle != null && a_subtitle.subtitleIntervenant != null)
            a_subtitle.line.transform.parent.GetComponent<RectTransform>().anchoredPosition = GetViewportPointFromWorld(a_subtitle.subtitleIntervenant.GetSubtitleLocation());
    }



    /////////////////////////////////////////////////////////
    /// Utils
    ///         


    public Vector3 GetViewportPointFromWorld(Vector3 a_point)
    {
        // Maps a world point to canvas coordinates centered on the canvas. Viewport 0..1 is
        // shifted by 0.5 and scaled by canvas size, so on a 1920x1080 canvas, viewport (0.75, 0.5)
        // gives (480, 0).
        Vector3 p = Camera.main.WorldToViewportPoint(a_point);
        if (p.z > 0)
        {
            p.x = (p.x - .5f) * m_canvasRect.width;
            p.y = (p.y - .5f) * m_canvasRect.height;
        }
        else
        {
            // A z not above 0 means the point is behind the camera; it is sent to twice the canvas
            // size, well outside the visible area.
            p.x = 2f * m_canvasRect.width;
            p.y = 2f * m_canvasRect.height;
        }
            
        
        return p;
    }

    public void HideSelectorHUD()
    {
        if (m_selectorHUD != null)
            m_selectorHUD.GetComponent<CanvasGroup>().alpha = 0;
    }

    public void SetFadeColor(Color a_color)
    {
        transform.FindChild("Fade").GetComponentInChildren<Image>().color = a_color;
    }

    public void FadeIn(float a_Duration)
    {
        // With zero duration the overlay is set to alpha 1 at once; otherwise it is faded from 1
        // down to 0.
        if (a_Duration == 0)
        {
            transform.FindChild("Fade").GetComponent<CanvasGroup>().alpha = 1;
        }
        else
        {
            StartCoroutine(cr_fade(1, 0, a_Duration));
        }
    }

    public void FadeOut(float a_Duration)
    {
        // With zero duration the overlay is cleared to alpha 0 at once; otherwise it is faded from
        // 0 up to 1.
        if(a_Duration == 0)
        {
            transform.FindChild("Fade").GetComponent<CanvasGroup>().alpha = 0;
        }
        else
        {
            StartCoroutine(cr_fade(0, 1, a_Duration));
        }       
    }

    private IEnumerator cr_fade(float a_initial, float a_final, float a_duration)
    {
        CanvasGroup fade = transform.FindChild("Fade").GetComponent<CanvasGroup>();
        float startTime = Time.time;
        // Progress uses scaled Time.time, so a fade nearly stalls while paused. The alpha is set
        // to a_final after the loop so the last frame's partial value isn't left on screen.
        while (Time.time - startTime < a_duration)
        {
            fade.alpha = Mathf.Lerp(a_initial, a_final, (Time.time - startTime) / a_duration);
            yield return new WaitForEndOfFrame();
        }
        fade.alpha = a_final;
    }

    public void ShowDate()
    {
        transform.FindChild("Date").GetComponent<Text>().text = DayManager.instance.GetCurrentDate();
        transform.FindChild("Date").GetComponent<Text>().color = Color.white;
    }

    public void HideDate()
    {
        transform.FindChild("Date").GetComponent<Text>().color = Color.clear;
    }

    public void ShowClock()
    {
        transform.FindChild("Clock").GetComponent<CanvasGroup>().alpha = 1;
    }

    public void HideClock()
    {
        transform.FindChild("Clock").GetComponent<CanvasGroup>().alpha = 0;
    }

    public void ShowResults()
    {
        ClockManager.instance.StopTimer();
        BlockAllControls();
        StartCoroutine(cr_results());
    }

    private IEnumerator cr_results()
    {
        yield return new WaitForSeconds(.5f);
        transform.FindChild("Results").GetComponent<CanvasGroup>().alpha = 1;
        transform.FindChild("Results/End of day").GetComponent<Text>().text = "End of " + DayManager.instance.GetCurrentDate();
        transform.FindChild("Results/Total_amount").GetComponent<Text>().text = DayManager.instance.m_totalAmount + "$";
        // Remaining is measured against a fixed 400; at this point it still excludes today's
        // money.
        transform.FindChild("Results/Remaining_amount").GetComponent<Text>().text = (400 - DayManager.instance.m_totalAmount) + "$";
        int total = 0;

        //Tasks money
        int dayTotal = DayManager.instance.m_taskAmount;
        total += dayTotal;
        StartCoroutine(cr_displayAmount(transform.FindChild("Results/Tasks_amount").GetComponent<Text>(), dayTotal));
        // Each wait is 0.04 s per unit, so the next line starts after this one has counted up; 50
        // task money waits 2 s.
        yield return new WaitForSeconds(0.04f * dayTotal);

        //Speed bonus
        total += DayManager.instance.m_speedAmount;
        // Speed and extra money always go into the total, but they are counted up on screen only
        // when positive.
        if (DayManager.instance.m_speedAmount > 0)
        {
            StartCoroutine(cr_displayAmount(transform.FindChild("Results/Speed_amount").GetComponent<Text>(), DayManager.instance.m_speedAmount));
            yield return new WaitForSeconds(0.04f * DayManager.instance.m_speedAmount);
        }
        
        //Extra money
        total += DayManager.instance.m_extraMoney;
        if (DayManager.instance.m_extraMoney > 0)
        {
            StartCoroutine(cr_displayAmount(transform.FindChild("Results/Extra_amount").GetComponent<Text>(), DayManager.instance.m_extraMoney));
            yield return new WaitForSeconds(0.04f * DayManager.instance.m_extraMoney);
        }

        //Total day money
        StartCoroutine(cr_displayAmount(transform.FindChild("Results/Day_amount").GetComponent<Text>(), total));
        yield return new WaitForSeconds(0.04f * total);
        // Only the text shows the new total; m_totalAmount itself is not changed here.
        transform.FindChild("Results/Total_amount").GetComponent<Text>().text = (DayManager.instance.m_totalAmount + total) + "$";
        SoundManager.instance.play("Browse");

        // Remaining amount
        yield return new WaitForSeconds(1);
        transform.FindChild("Results/Remaining_amount").GetComponent<Text>().text = (400 - (DayManager.instance.m_totalAmount + total)) + "$";
        SoundManager.instance.play("Browse");

        yield return new WaitForSeconds(0.5f);
        SoundManager.instance.play("Select");
        transform.FindChild("Results/Next day").GetComponent<Text>().color = Color.white;
        // The flag is raised only after every line has been shown.
        DayManager.instance.m_readyToNextDay = true;
    }

    private IEnumerator cr_displayAmount(Text a_text, int a_amount)
    {
        a_text.text = 0 + "$";
        // Counts from 0 to a_amount inclusive, one value per wait. Each WaitForSeconds lasts at
        // least one frame, so large amounts take longer than 0.004 s per step. A negative amount
        // leaves "0$" and still plays the sound.
        for (int i = 0; i <= a_amount; ++i)
        {
            a_text.text = i + "$";
            yield return new WaitForSeconds(0.004f);
        }
        SoundManager.instance.play("Browse");
    }

    public void BlockAllControls()
    {
        // Saves the current flags before forcing both on; a second call before a release would
        // save the already forced values.
        m_oldPreventFromLooking = FindObjectOfType<FPSController>().m_PreventPlayerFromLooking;
        m_oldPreventFromMoving = FindObjectOfType<FPSController>().m_PreventPlayerFromMoving;
        FindObjectOfType<FPSController>().m_PreventPlayerFromLooking = true;
        FindObjectOfType<FPSController>().m_PreventPlayerFromMoving = true;
        FindObjectOfType<CustomSelector>().Deactivate();
    }

    public void ReleaseAllControls()
    {
        FindObjectOfType<FPSController>().m_PreventPlayerFromLooking = m_oldPreventFromLooking;
        FindObjectOfType<FPSController>().m_PreventPlayerFromMoving = m_oldPreventFromMoving;
        FindObjectOfType<CustomSelector>().Activate();
        // Restores the time scale too, which is what ends the pause slowdown.
        Time.timeScale = 1;
    }

    public void LaunchClean(Stain a_stain)
    {
        // Controls are blocked and the default cursor shown while the stain is cleaned; StopClean
        // releases them again.
        BlockAllControls();
        HideSelectorHUD();
        FindObjectOfType<CursorHandler>().State = CursorType.STATE_DEFAULT;
        FindObjectOfType<CursorHandler>().Show();
        transform.FindChild("Cleaning").GetComponent<CanvasGroup>().alpha = 1;
        CleaningManager.instance.StartCleaning(a_stain);
    }

    public void StopClean()
    {
        ReleaseAllControls();
        transform.FindChild("Cleaning").GetComponent<CanvasGroup>().alpha = 0;
    }

    public void ShowDelayedAlert(string a_message, float a_duration)
    {
        StartCoroutine(cr_delayedAlert(a_message, a_duration));
    }

    private IEnumerator cr_delayedAlert(string a_message, float a_duration)
    {
        yield return new WaitForSeconds(a_duration);
        DialogueManager.ShowAlert(a_message);
    }

    public void EnterCinematicMode()
    {
        transform.FindChild("Cinematic").GetComponent<Animator>().Play("Cinematic");
        // Only movement is blocked and looking stays free; IsCinematicModeOn also stops Update
        // from handling Escape.
        FindObjectOfType<FPSController>().m_PreventPlayerFromMoving = true;
        FindObjectOfType<CustomSelector>().Deactivate();
        IsCinematicModeOn = true;
    }

    private void ExitCinematicMode()
    {
        IsCinematicModeOn = false;
        transform.FindChild("Cinematic").GetComponent<Animator>().Play("CinematicOut");
        // Movement is set to allowed regardless of its value before cinematic mode.
        FindObjectOfType<FPSController>().m_PreventPlayerFromMoving = false;
        FindObjectOfType<CustomSelector>().Activate();
    }

    public void ExitCinematicMode(string a_delay)
    {
        // Takes the delay as text, parsed with the invariant culture so "0.5" reads the same under
        // any locale, and calls the private parameterless overload by name.
        Invoke("ExitCinematicMode", float.Parse(a_delay, System.Globalization.CultureInfo.InvariantCulture));
    }

    public void DeactivateSkipDialog()
    {
        Debug.Log("DeActivating skip dialog");
        // KeyCode.None clears the dialogue cancel key so lines can't be skipped;
        // ActivateSkipDialog sets it back to the right mouse button.
        FindObjectOfType<DialogueSystemController>().displaySettings.inputSettings.cancel.key = KeyCode.None;
    }

    public void ActivateSkipDialog()
    {
        Debug.Log("Activating skip dialog");
        FindObjectOfType<DialogueSystemController>().displaySettings.inputSettings.cancel.key = KeyCode.Mouse1;
    }
}
