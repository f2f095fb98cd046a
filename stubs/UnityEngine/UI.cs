// Stand-in for Unity's UI and events (not Unity's code): only the members that src/ and example/ call.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>A copy gets listeners of its own.</summary>
        internal override Component Copy(GameObject owner)
        {
            var copy = (Button)base.Copy(owner);
            copy.onClick = new UnityEvent();
            return copy;
        }
    }
}

// Named by DrawLine.cs; nothing in it is called.
namespace UnityEngine.EventSystems { }
