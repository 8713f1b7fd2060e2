// Stand-in for the Unity engine (UnityEngine.EventSystems): the event system that holds the
// selected object (selecting sends OnDeselect/OnSelect to its handlers), the event data and the
// handler interfaces. There is no pointer here: a host or test calls the handlers itself.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        /// <summary>The last event system enabled.</summary>
        public static EventSystem current { get; set; }
        GameObject currentSelectedGameObject;

        void OnEnable() => current = this;
        void OnDisable() { if (current == this) current = null; }

        /// <summary>No pointer is over the UI here.</summary>
        public bool IsPointerOverGameObject() => false;

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selected == currentSelectedGameObject) return;
            var old = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            if (old != null) foreach (var h in old.GetComponents<IDeselectHandler>().Where(Listens)) h.OnDeselect(pointer);
            if (selected != null) foreach (var h in selected.GetComponents<ISelectHandler>().Where(Listens)) h.OnSelect(pointer);
        }

        static bool Listens(object handler) => !(handler is Behaviour b) || b.isActiveAndEnabled;
    }
}
