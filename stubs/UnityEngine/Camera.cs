// Stand-in for the Unity engine's Camera: orthographic projection only, looking along +z, drawing
// to the fixed Screen; Camera.main is the first enabled camera tagged "MainCamera" on an active
// object.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private const string MAIN_CAMERA_TAG = "MainCamera";

        private bool _Orthographic = true;
        private float _OrthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine._Cameras)
                {
                    if (!camera._Destroyed && camera.enabled && camera.gameObject.activeInHierarchy && camera.tag == MAIN_CAMERA_TAG)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Held as set; the projection is always orthographic.
        /// </summary>
        public bool orthographic
        {
            get { return _Orthographic; }
            set { _Orthographic = value; }
        }

        /// <summary>
        /// Half the visible height in world units.
        /// </summary>
        public float orthographicSize
        {
            get { return _OrthographicSize; }
            set { _OrthographicSize = value; }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        private float UnitsPerPixel { get { return 2f * _OrthographicSize / Screen.height; } }

        /// <summary>
        /// Pixels to world; the screen z is the distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            float unitsPerPixel = UnitsPerPixel;
            return new Vector3(
                camera.x + (position.x - Screen.width * 0.5f) * unitsPerPixel,
                camera.y + (position.y - Screen.height * 0.5f) * unitsPerPixel,
                camera.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            float unitsPerPixel = UnitsPerPixel;
            return new Vector3(
                (position.x - camera.x) / unitsPerPixel + Screen.width * 0.5f,
                (position.y - camera.y) / unitsPerPixel + Screen.height * 0.5f,
                position.z - camera.z);
        }
    }
}
