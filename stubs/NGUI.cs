// Stand-in for NGUI, the user-interface package the menus and the PDA are built with: the widgets
// the game's scripts touch, as plain MonoBehaviours that keep their state. Nothing is drawn.
// Only the members the game's scripts call.
using UnityEngine;

/// <summary>A font asset; labels point at one.</summary>
public class UIFont : MonoBehaviour
{
}

/// <summary>A text widget: what it shows is its text, in its font.</summary>
public class UILabel : MonoBehaviour
{
    public string text { get; set; }

    public UIFont font { get; set; }
}

/// <summary>A checkbox. Changing its state sends OnActivate(state) to its own object.</summary>
public class UICheckbox : MonoBehaviour
{
    private bool mChecked;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (mChecked != value)
            {
                mChecked = value;
                gameObject.SendMessage("OnActivate", value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>A click toggles the box.</summary>
    public virtual void OnClick()
    {
        isChecked = !isChecked;
    }
}

/// <summary>A panel that clips its children to clipRange (centre x, y and size x, y).</summary>
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange { get; set; }
}

/// <summary>
/// Makes the UIPanel on the same object scrollable: scrolling moves the panel's content and moves
/// the clip window the opposite way, so the window stays put on screen over other rows.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
    // Panel units moved per unit of scroll delta.
    private const float scrollFactor = 300f;

    private Vector3 startPosition;
    private Vector4 startClip;

    public virtual void Start()
    {
        startPosition = transform.localPosition;
        startClip = ((UIPanel)GetComponent("UIPanel")).clipRange;
    }

    /// <summary>A positive delta scrolls towards the top of the content.</summary>
    public void Scroll(float delta)
    {
        UIPanel panel = (UIPanel)GetComponent("UIPanel");
        Vector3 position = transform.localPosition;
        position.y -= delta * scrollFactor;
        transform.localPosition = position;
        Vector4 clip = panel.clipRange;
        clip.y += delta * scrollFactor;
        panel.clipRange = clip;
    }

    /// <summary>Scroll bars follow the panel's position; the stand-in draws none, so there is nothing to move.</summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
    }

    /// <summary>Returns the panel and its clip window to where they started.</summary>
    public void ResetPosition()
    {
        transform.localPosition = startPosition;
        ((UIPanel)GetComponent("UIPanel")).clipRange = startClip;
    }
}

/// <summary>A button drawn with sprites; the game only looks it up and shows or hides its object.</summary>
public class UIImageButton : MonoBehaviour
{
}

/// <summary>Keyboard and joystick navigation: which widget the up and down keys select next.</summary>
public class UIButtonKeys : MonoBehaviour
{
    public UIButtonKeys selectOnUp;

    public UIButtonKeys selectOnDown;
}

/// <summary>The camera that sends input events to widgets; selectedObject is the widget with the focus.</summary>
public class UICamera : MonoBehaviour
{
    public static GameObject selectedObject;
}
