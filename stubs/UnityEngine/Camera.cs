// Stand-in for the Unity engine's Camera: a perspective camera whose viewport conversions use its
// transform. Camera.main is the first camera on an active object tagged MainCamera.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                // Unity picks the first enabled camera tagged MainCamera; this stub does not look
                // at the Camera component's enabled flag.
                GameObject found = PlayerLoop.objects.Find(gameObject => gameObject.tag == "MainCamera" && gameObject.activeInHierarchy && gameObject.GetComponent<Camera>() != null);
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeightAtUnitDistance();
            return new Vector3(0.5f + local.x / (2 * local.z * halfHeight * aspect), 0.5f + local.y / (2 * local.z * halfHeight), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAtUnitDistance();
            Vector3 local = new Vector3((position.x - 0.5f) * 2 * position.z * halfHeight * aspect, (position.y - 0.5f) * 2 * position.z * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        float HalfHeightAtUnitDistance()
        {
            return (float)Math.Tan(fieldOfView * Math.PI / 360);
        }
    }
}
