// Stand-in for the Unity engine's input (touches injected by the host for one frame, no mouse) and
// the EventSystem (no UI raycasting: no pointer is ever over UI).
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] _Touches = new Touch[0];

        public static int touchCount { get { return _Touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return _Touches[index];
        }

        public static Vector2 mouseScrollDelta { get { return new Vector2(); } }

        public static Vector3 mousePosition { get { return new Vector3(); } }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem _Current;

        /// <summary>
        /// Made on first use when the scene has none.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (_Current == null)
                {
                    _Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return _Current;
            }
        }

        private void Awake()
        {
            if (_Current == null)
            {
                _Current = this;
            }
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
