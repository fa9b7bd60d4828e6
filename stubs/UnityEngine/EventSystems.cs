// Stand-in for Unity's event system (UnityEngine.EventSystems): the drag handler interfaces and the pointer data; the start hands the events.
namespace UnityEngine.EventSystems
{
    /// <summary>The scene's event system: the last one made is current; one is made if none was.</summary>
    public class EventSystem : MonoBehaviour
    {
        static EventSystem instance;
        public static EventSystem current { get { return instance ?? (instance = new EventSystem()); } }
        public int pixelDragThreshold = 10;
        public EventSystem() { instance = this; }
    }

    public class PointerEventData
    {
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
