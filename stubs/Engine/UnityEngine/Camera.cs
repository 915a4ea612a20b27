// Stand-in for UnityEngine.Camera (Unity 4.6): an orthographic camera; Camera.main is the first enabled camera in the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();

        public float orthographicSize = 5f;

        public Camera() { all.Add(this); }

        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);  // destroyed cameras
                return all.Find(c => c.enabled && c.gameObject.activeInHierarchy);
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // (0,0) is the bottom left of the view, (1,1) the top right; z is the distance from the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / (2f * orthographicSize * aspect) + 0.5f,
                               (position.y - p.y) / (2f * orthographicSize) + 0.5f,
                               position.z - p.z);
        }
    }
}
