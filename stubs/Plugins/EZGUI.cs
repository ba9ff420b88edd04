// Stand-in for the EZ GUI plug-in (sprite text, buttons, panels, progress bars). Nothing is drawn:
// a SpriteText prints its object's name and its new text, a toggle button prints its new state, a
// panel manager prints the panel it brings in or dismisses, and a control that the start presses
// calls its methodToInvoke on scriptWithMethodToInvoke. Only what the scripts call.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    string text = "";

    public string Text
    {
        get { return text; }
        set
        {
            if (value == text) return;
            text = value;
            Debug.Log(name + ": " + value);
        }
    }

    // The game's texts carry no colour tags, so the plain text is the text.
    public string PlainText
    {
        get { return text; }
    }
}

// What the buttons have in common: a press calls a method by name on a script.
public class AutoSpriteControlBase : MonoBehaviour
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";

    // The start's "press" command (Engine.Press finds only active objects): a touch on the control.
    // One whose collider the game switched off takes no touch.
    void OnPress()
    {
        if (collider != null && !collider.enabled)
        {
            Debug.Log(name + " cannot be pressed now");
        }
        else if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
        {
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
        }
    }
}

public class UIButton : AutoSpriteControlBase
{
}

public class UIListItem : UIButton
{
}

public class UIBtnChangePanel : UIButton
{
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
    string state = "";

    public void SetToggleState(string stateName)
    {
        if (stateName == state) return;
        state = stateName;
        Debug.Log(name + ": " + stateName);
    }
}

// Shows one of its child panels at a time, found by name.
public class UIPanelManager : MonoBehaviour
{
    string current;

    public void BringIn(string panelName)
    {
        Dismiss();
        Debug.Log(name + ": bring in " + panelName);
        current = panelName;
        Show(true);
    }

    public void Dismiss()
    {
        if (current == null) return;
        Debug.Log(name + ": dismiss " + current);
        Show(false);
        current = null;
    }

    void Show(bool shown)
    {
        Transform panel = transform.Find(current);
        if (panel != null) panel.gameObject.SetActive(shown);
    }
}

public class UIProgressBar : MonoBehaviour
{
    public float Value { get; set; }
}

public class EZAnimator : MonoBehaviour
{
    static EZAnimator only;

    public static EZAnimator instance
    {
        get
        {
            if (only == null) only = new GameObject("EZAnimator").AddComponent<EZAnimator>();
            return only;
        }
    }

    // Panels come in and go at once here, so no EZ GUI animation is ever left paused.
    public void UnpauseAll()
    {
    }
}

// Only the project's Clippable interface names it.
public struct Rect3D
{
}
