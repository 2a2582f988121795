// Stand-in for Unity's Transform: a world position is the parent's world position plus the local
// position (the parent's rotation and scale are not applied); angles read back in [0, 360).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localAngles;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return Wrap(localAngles); }
            set { localAngles = value; }
        }

        public Vector3 eulerAngles
        {
            get { return Wrap(parentTransform == null ? localAngles : parentTransform.eulerAngles + localAngles); }
            set { localAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only a direct child whose name equals the argument exactly matches, so a path such as
        /// "A/B" finds nothing. Unity's Find also follows such paths down the hierarchy.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform child in children) if (child.name == n) return child;
            return null;
        }

        /// <summary>
        /// The offset is added to localPosition as given, without the transform's rotation. Unity's
        /// default Space.Self moves along the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position, worldAngles = eulerAngles;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                eulerAngles = worldAngles;
            }
            Engine.ActivationChanged(gameObject, was);
        }

        static float Wrap(float a) => ((a % 360f) + 360f) % 360f;

        static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
    }
}
