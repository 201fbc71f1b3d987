// Stand-in for the Unity player itself: the one entry the host (the example program and the tests)
// uses to run the stand-in engine's frames, send application messages, inject touches and reset
// the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class StandInHost
    {
        /// <summary>
        /// Destroys every object at once and clears the touches, the frame time and with them
        /// Camera.main.
        /// </summary>
        public static void Reset()
        {
            Engine.Reset();
            Input._Touches = new Touch[0];
            Time._DeltaTime = 0f;
        }

        /// <summary>
        /// One frame: Time.deltaTime is deltaTime; each enabled script of an active object gets
        /// Start (once) and then Update; then the objects given to Destroy are destroyed. Touches
        /// set by SetTouches are seen during this frame only.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time._DeltaTime = deltaTime;
            try
            {
                Engine.RunFrame();
            }
            finally
            {
                Input._Touches = new Touch[0];
            }
        }

        /// <summary>
        /// The touches Input reports during the next frame.
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input._Touches = (Touch[])(touches ?? new Touch[0]).Clone();
        }

        public static void SendApplicationPause(bool paused)
        {
            Engine.Broadcast("OnApplicationPause", paused);
        }

        public static void SendApplicationFocus(bool focused)
        {
            Engine.Broadcast("OnApplicationFocus", focused);
        }

        public static void SendApplicationQuit()
        {
            Engine.Broadcast("OnApplicationQuit");
        }

        /// <summary>
        /// Every live GameObject, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> GameObjects
        {
            get { return Engine.LiveObjects(); }
        }
    }
}
