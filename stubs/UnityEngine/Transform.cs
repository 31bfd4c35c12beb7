// Stand-in for the Unity engine's Transform: local position, rotation and scale under a parent.
// World position = parent position + parent rotation x local position.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent scale is left out here, while in Unity the local position is also scaled by
            // each parent's scale before it is turned and added.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 scale = localScale;
                for (Transform above = parent; above != null; above = above.parent)
                    scale = new Vector3(scale.x * above.localScale.x, scale.y * above.localScale.y, scale.z * above.localScale.z);
                return scale;
            }
        }

        /// <summary>
        /// Local values are kept. An object put under a prefab becomes part of that prefab.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Unity's parent setter keeps world position, rotation and scale and changes the
                // local values instead.
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null)
                    return;
                value.children.Add(this);
                if (value.gameObject.isPrefab && !gameObject.isPrefab)
                {
                    gameObject.isPrefab = true;
                    PlayerLoop.objects.Remove(gameObject);
                }
            }
        }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Vector3 translation = new Vector3(x, y, z);
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(xAngle, yAngle, zAngle, Space.Self);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self)
                localRotation = localRotation * turn;
            else
                rotation = turn * rotation;
        }
    }
}
