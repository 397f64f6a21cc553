/*
 * Turns Unity EventSystem pointer callbacks on this object into per-pointer TouchEventData, stored
 * by pointerId, and passes that data to the began, moved, ended and click delegates. A pointer
 * down creates the entry and drags update its positions and deltas. The entry is removed on a
 * pointer up released away from the object, or else on the click that follows. Unless overlapping
 * multi-touch is allowed, an untracked pointer is ignored while another is tracked. Awake makes
 * sure an EventSystem and 3D and 2D physics raycasters exist so that pointer events reach
 * colliders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// touch event data
/// </summary>
public struct TouchEventData : IEquatable<TouchEventData>
{
    public Vector2 screenPosition;
    public Vector3 worldPosition;
    public Vector2 lastScreenPosition;
    public Vector3 lastWorldPostion;
    public Vector2 deltaOnScreen;
    public Vector3 deltaInWorld;
    /// <summary>
    /// World point where the touch began. The next field holds that point minus the object's
    /// position, so a drag can keep the grabbed point under the finger.
    /// </summary>
    public Vector3 touchBeganPositionInWorld;
    public Vector3 touchBeganOffsetInWorld;
    public TouchEventTrigger trigger;
    public PointerEventData pointerEventData;

    /// <summary>
    /// Two values are equal when their pointers share a pointerId; positions are not compared.
    /// </summary>
    public bool Equals(TouchEventData other)
    {
        if (this.pointerEventData.pointerId == other.pointerEventData.pointerId)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// touch event trigger
/// </summary>
public class TouchEventTrigger : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IPointerClickHandler
{
    public delegate void TouchEventDelegate(GameObject sender, TouchEventData eventData);
    public TouchEventDelegate onTouchBegan;
    public TouchEventDelegate onTouchMoved;
    public TouchEventDelegate onTouchEnded;
    public TouchEventDelegate onClick;

    #region Public properties
    public Dictionary<int, TouchEventData> allTouchEventData { get { return m_TouchEventDataDic; } }
    public bool allowOverlapMultiTouch { get { return m_AllowOverlapMultiTouch; } set { m_AllowOverlapMultiTouch = value; } }
    #endregion

    #region Private fields
    Dictionary<int, TouchEventData> m_TouchEventDataDic = new Dictionary<int, TouchEventData>();
    /// <summary>
    /// Per pointer, true once BreakMovedAndEnded has been called for it; it suppresses that
    /// pointer's later moved, ended and click callbacks.
    /// </summary>
    Dictionary<int, bool> m_BreakMovedAndEndedDic = new Dictionary<int, bool>();
    bool m_AllowOverlapMultiTouch = false;
    /// <summary>
    /// Pointer of the latest handled event; -99999 means none, in which case BreakMovedAndEnded
    /// does nothing.
    /// </summary>
    int m_CurrentPointerId = -99999;
    #endregion

    #region IPointerDown implementation
    public void OnPointerDown(PointerEventData pointerEventData)
    {
        bool enabled = true;
        // Rejects a new pointer while another is tracked and overlap is off; a pointer already in
        // the dictionary is never rejected here.
        if (m_AllowOverlapMultiTouch == false && !m_TouchEventDataDic.ContainsKey(pointerEventData.pointerId) && m_TouchEventDataDic.Count > 0)
        {
            enabled = false;
        }

        if (enabled)
        {
            var drag = new TouchEventData();
            drag.screenPosition = pointerEventData.position;
            // Depth of the object along the camera's view direction, so the screen point is
            // unprojected onto the plane through the object that faces the camera.
            Vector3 direction = pointerEventData.pressEventCamera.transform.forward;
            Vector3 relative = gameObject.transform.position - pointerEventData.pressEventCamera.transform.position;
            float distance = Vector3.Dot(direction, relative);
            Vector3 screenPostion = new Vector3(drag.screenPosition.x, drag.screenPosition.y, distance);
            drag.worldPosition = pointerEventData.pressEventCamera.ScreenToWorldPoint(screenPostion);
            // The last positions equal the current ones, so both deltas are zero when a touch
            // begins.
            drag.lastScreenPosition = drag.screenPosition;
            drag.lastWorldPostion = drag.worldPosition;
            drag.deltaOnScreen = drag.screenPosition - drag.lastScreenPosition;
            drag.deltaInWorld = drag.worldPosition - drag.lastWorldPostion;
            drag.touchBeganPositionInWorld = drag.worldPosition;
            drag.touchBeganOffsetInWorld = drag.worldPosition - gameObject.transform.position;
            drag.pointerEventData = pointerEventData;
            drag.trigger = this;

            // A repeated down for the same pointer replaces its entry and clears its break flag.
            m_TouchEventDataDic[pointerEventData.pointerId] = drag;
            m_BreakMovedAndEndedDic[pointerEventData.pointerId] = false;
            m_CurrentPointerId = pointerEventData.pointerId;

            if (onTouchBegan != null)
            {
                onTouchBegan(gameObject, m_TouchEventDataDic[pointerEventData.pointerId]);
            }
        }
    }
    #endregion

    #region IDrag implementation
    public void OnDrag(PointerEventData pointerEventData)
    {
        bool enabled = true;
        if (m_AllowOverlapMultiTouch == false && !m_TouchEventDataDic.ContainsKey(pointerEventData.pointerId) && m_TouchEventDataDic.Count > 0)
        {
            enabled = false;
        }

        if (enabled && m_TouchEventDataDic.Count != 0)
        {
            var drag = m_TouchEventDataDic[pointerEventData.pointerId];
            drag.screenPosition = pointerEventData.position;
            Vector3 direction = pointerEventData.pressEventCamera.transform.forward;
            Vector3 relative = gameObject.transform.position - pointerEventData.pressEventCamera.transform.position;
            float distance = Vector3.Dot(direction, relative);
            Vector3 screenPostion = new Vector3(drag.screenPosition.x, drag.screenPosition.y, distance);
            drag.worldPosition = pointerEventData.pressEventCamera.ScreenToWorldPoint(screenPostion);
            drag.deltaOnScreen = drag.screenPosition - drag.lastScreenPosition;
            drag.deltaInWorld = drag.worldPosition - drag.lastWorldPostion;
            drag.pointerEventData = pointerEventData;

            m_TouchEventDataDic[pointerEventData.pointerId] = drag;
            m_CurrentPointerId = pointerEventData.pointerId;

            if (onTouchMoved != null && !m_BreakMovedAndEndedDic[pointerEventData.pointerId])
            {
                onTouchMoved(gameObject, m_TouchEventDataDic[pointerEventData.pointerId]);
            }

            // The last positions advance only after onTouchMoved, so the callback sees this drag's
            // delta. Suppressing callbacks does not stop this tracking.
            drag = m_TouchEventDataDic[pointerEventData.pointerId];
            drag.lastScreenPosition = drag.screenPosition;
            drag.lastWorldPostion = drag.worldPosition;
            m_TouchEventDataDic[pointerEventData.pointerId] = drag;
        }
    }
    #endregion

    #region IPointerUpHandler implementation
    public void OnPointerUp(PointerEventData pointerEventData)
    {
        bool enabled = true;
        if (m_AllowOverlapMultiTouch == false && !m_TouchEventDataDic.ContainsKey(pointerEventData.pointerId) && m_TouchEventDataDic.Count > 0)
        {
            enabled = false;
        }

        if (enabled && m_TouchEventDataDic.Count != 0)
        {
            m_CurrentPointerId = pointerEventData.pointerId;

            if (onTouchEnded != null && !m_BreakMovedAndEndedDic[pointerEventData.pointerId])
            {
                onTouchEnded(gameObject, m_TouchEventDataDic[pointerEventData.pointerId]);
            }

            // released off this object: no click follows to end the touch
            GameObject releasedOn = pointerEventData.pointerCurrentRaycast.gameObject;
            // IsChildOf also holds for the object itself, so a release over it or any child keeps
            // the entry for OnPointerClick.
            if (releasedOn == null || !releasedOn.transform.IsChildOf(transform))
            {
                m_TouchEventDataDic.Remove(pointerEventData.pointerId);
                m_BreakMovedAndEndedDic.Remove(pointerEventData.pointerId);
                m_CurrentPointerId = -99999;
            }
        }
    }
    #endregion

    #region IPointerClickHandler implementation
    public void OnPointerClick(PointerEventData pointerEventData)
    {
        bool enabled = true;
        if (m_AllowOverlapMultiTouch == false && !m_TouchEventDataDic.ContainsKey(pointerEventData.pointerId) && m_TouchEventDataDic.Count > 0)
        {
            enabled = false;
        }

        if (enabled && m_TouchEventDataDic.Count != 0)
        {
            m_CurrentPointerId = pointerEventData.pointerId;

            if (onClick != null && !m_BreakMovedAndEndedDic[pointerEventData.pointerId])
            {
                onClick(gameObject, m_TouchEventDataDic[pointerEventData.pointerId]);
            }

            m_TouchEventDataDic.Remove(pointerEventData.pointerId);
            m_BreakMovedAndEndedDic.Remove(pointerEventData.pointerId);
            m_CurrentPointerId = -99999;
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Marks the pointer of the most recent event so its remaining moved, ended and click callbacks
    /// are skipped. Called inside a callback, it applies to that callback's pointer.
    /// </summary>
    public void BreakMovedAndEnded()
    {
        if (m_BreakMovedAndEndedDic.ContainsKey(m_CurrentPointerId))
        {
            m_BreakMovedAndEndedDic[m_CurrentPointerId] = true;
        }
    }

    public static TouchEventTrigger GetTrigger(GameObject target)
    {
        TouchEventTrigger trigger = target.GetComponent<TouchEventTrigger>();
        if (trigger == null)
        {
            trigger = target.AddComponent<TouchEventTrigger>();
        }

        return trigger;
    }
    #endregion

    #region Monobehaviour
    private void Awake()
    {
        // These static fields are shared by all triggers, so the scene is searched only until a
        // component is found. An EventSystem created here is found and cached by a later trigger's
        // Awake.
        if (currentEventSystem == null)
        {
            currentEventSystem = GameObject.FindObjectOfType<EventSystem>();
            if (currentEventSystem == null)
            {
                GameObject eventSystemObject = new GameObject("EventSystem");
                eventSystemObject.AddComponent<EventSystem>();
                eventSystemObject.AddComponent<StandaloneInputModule>();
            }
        }

        if (currentRaycaster == null)
        {
            currentRaycaster = GameObject.FindObjectOfType<PhysicsRaycaster>();
            if (currentRaycaster == null)
            {
                // Added to the main camera so that 3D colliders receive pointer events; the 2D
                // raycaster below does the same for 2D colliders.
                Camera.main.gameObject.AddComponent<PhysicsRaycaster>();
            }
        }

        if (currentRaycaster2D == null)
        {
            currentRaycaster2D = GameObject.FindObjectOfType<Physics2DRaycaster>();
            if (currentRaycaster2D == null)
            {
                Camera.main.gameObject.AddComponent<Physics2DRaycaster>();
            }
        }
    }
    #endregion

    #region Private static fields
    static Physics2DRaycaster currentRaycaster2D = null;
    static PhysicsRaycaster currentRaycaster = null;
    static EventSystem currentEventSystem = null;
    #endregion
}
