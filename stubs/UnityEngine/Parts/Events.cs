// Stand-in for UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI (not the real library): delegates, pointer event data and handler interfaces; the host calls the handlers.

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem cur;
        public static EventSystem current { get => cur ? cur : cur = Object.FindObjectOfType<EventSystem>(); set => cur = value; }
    }
    public class BaseInputModule : Behaviour { }
    public class StandaloneInputModule : BaseInputModule { }
    public class PhysicsRaycaster : Behaviour { }
    public class Physics2DRaycaster : PhysicsRaycaster { }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, whereas Unity's BaseEventData keeps it for
        /// members such as currentInputModule and selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId;
        public Vector2 position, delta;
        public Camera pressEventCamera;
        public RaycastResult pointerCurrentRaycast;
    }
    public struct RaycastResult { public GameObject gameObject; }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
