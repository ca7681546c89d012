// Stand-in for the NGUI interface library: widgets keep what they would draw (text, sprite
// names, colours, sizes), UIEventListener and UIButton take the events, and UICamera.Click is
// the host-facing click that does what NGUI's UICamera does for a tap on an object.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100, depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
    /// <summary>
    /// This stub does nothing here, unlike NGUI, where this call resizes the widget to its sprite's
    /// or texture's pixel size.
    /// </summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }
    public Flip flip = Flip.Nothing;
    public float fillAmount = 1;
}

public class UISprite : UIBasicSprite
{
    public string spriteName = "";
    public UIAtlas atlas;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public Transform cachedTransform { get { return transform; } }
    public Vector2 clipOffset;
}

public class UIGrid : MonoBehaviour
{
    /// <summary>
    /// Only a flag in this stub and in UITable. In NGUI, setting it makes the component reposition
    /// its children on the next update.
    /// </summary>
    public bool repositionNow;
}

public class UITable : MonoBehaviour
{
    public bool repositionNow;
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// These four do nothing in this stub; in NGUI they move the scroll view's contents and reset
    /// its position.
    /// </summary>
    public void Press(bool pressed) { }
    public void Drag() { }
    public void Scroll(float delta) { }
    public void ResetPosition() { }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }
    public State state;
    /// <summary>
    /// This stub only stores the state, whereas NGUI's version also tweens the widget's colour to
    /// match.
    /// </summary>
    public void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

public class EventDelegate
{
    public delegate void Callback();
    Callback m_Callback;

    public EventDelegate(Callback call) { m_Callback = call; }
    public void Execute() { if (m_Callback != null) m_Callback(); }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

public static class UITooltip
{
    /// <summary>The tooltip on show, or null.</summary>
    public static string current;
    public static void Show(string text) { current = text; Debug.Log("[tooltip] " + text); }
    public static void Hide() { current = null; }
}

public static class NGUITools
{
    public static bool GetActive(Behaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }
}

public static class UICamera
{
    /// <summary>Host-facing: a tap on the object, as NGUI delivers it: OnPress(true),
    /// OnPress(false), then OnClick, each sent to the object's scripts; none where the object's
    /// collider is disabled.</summary>
    public static void Click(GameObject go)
    {
        Collider box = go.GetComponent<Collider>();
        if (box != null && !box.enabled) return;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (go.activeInHierarchy) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }
}
