using UnityEngine;

// Turns the touch messages NGUI sends to this object into events; a disabled component raises none.
public class NGUIEventDelegate : MonoBehaviour
{
    public delegate void NGUIEventHandler(NGUIEventDelegate sender);

    public event NGUIEventHandler OnSingleClick;
    public event NGUIEventHandler OnTouchBegin;
    public event NGUIEventHandler OnMoving;
    public event NGUIEventHandler OnTouchEnd;

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        NGUIEventHandler handler = isPressed ? OnTouchBegin : OnTouchEnd;
        if (handler != null) handler(this);
    }

    void OnClick()
    {
        if (enabled && OnSingleClick != null) OnSingleClick(this);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && OnMoving != null) OnMoving(this);
    }
}
