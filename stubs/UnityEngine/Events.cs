// Stand-in for the Unity engine: UnityEvent with runtime and persistent listeners, the editor's
// UnityEventTools that adds persistent ones, the pointer handler interfaces and SceneManagement.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> listeners = new List<UnityAction>();
        internal List<(Object target, MethodInfo method)> persistent = new List<(Object, MethodInfo)>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>Removes the runtime listeners; persistent ones stay.</summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        /// <summary>
        /// Persistent listeners run before runtime ones, and a persistent one whose target has been
        /// destroyed is skipped.
        /// </summary>
        public void Invoke()
        {
            foreach (var call in persistent.ToArray())
            {
                if (call.target)
                {
                    call.method.Invoke(call.target, null);
                }
            }
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            // Any delegate target that is not a UnityEngine.Object fails here with an
            // InvalidCastException from the cast.
            unityEvent.persistent.Add(((UnityEngine.Object)call.Target, call.Method));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The class is empty here, with none of Unity's scene-loading members such as LoadScene.
    /// </summary>
    public static class SceneManager
    {
    }
}
