using UnityEngine;

// A view that redraws itself once per frame after something marked it dirty; it starts dirty so it draws once at start.
public class DirtyObject : MonoBehaviour
{
    private bool mIsDirty = true;

    public void Dirty()
    {
        mIsDirty = true;
    }

    void LateUpdate()
    {
        if (mIsDirty)
        {
            mIsDirty = false;
            OnDoRefresh();
        }
    }

    protected virtual void OnDoRefresh()
    {
    }
}
