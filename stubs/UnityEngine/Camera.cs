// Stand-in for Unity's Camera and Screen: Camera.main is the active camera tagged MainCamera; WorldToScreenPoint is a plain perspective projection onto a 1280 x 720 screen.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float halfHeight = Screen.height / 2f;
            float focal = halfHeight / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector3(Screen.width / 2f + p.x / p.z * focal, halfHeight + p.y / p.z * focal, p.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed in this stub; Unity's Screen.width and Screen.height give the current
        /// window or display size.
        /// </summary>
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }
}
