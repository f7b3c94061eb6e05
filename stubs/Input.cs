// Stand-in for Unity's Input, Touch and Camera: one touch set by the host for one frame; screen = world (1:1).
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        /// <summary>
        /// Unity's Touch exposes position publicly; here it is internal, so scripts can only read
        /// the point through mousePosition.
        /// </summary>
        internal Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static Touch[] pending;
        static Vector3 mouse;

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        // Follows the touch point.
        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began;
        }

        internal static void Set(Vector3 screenPosition, TouchPhase phase)
        {
            pending = new[] { new Touch { position = screenPosition, phase = phase } };
        }

        // At the top of a frame: the touch set for it, else none.
        internal static void NextFrame()
        {
            current = pending ?? new Touch[0];
            pending = null;
            if (current.Length > 0)
            {
                mouse = new Vector3(current[0].position.x, current[0].position.y, 0);
            }
        }

        internal static void Clear()
        {
            current = new Touch[0];
            pending = null;
            mouse = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        // The first Camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.SceneObjects())
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera camera = go.GetComponent<Camera>();
                        // Unlike Unity, which gives only an enabled camera, this stub never checks
                        // the Camera's own enabled flag.
                        if (camera != null)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
