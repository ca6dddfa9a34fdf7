// Stand-in for the Unity engine's Transform: parent and children, local position and scale, and a
// rotation about z, the only axis the game's 2D screens turn on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Quaternion _rotation = new Quaternion(0, 0, 0, 1);

        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Quaternion rotation
        {
            get => _rotation;
            set => _rotation = value.normalized;
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, _rotation.ZAngle());
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }

        public void SetParent(Transform newParent)
        {
            if (parent == null)
            {
                Scene.Roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            newParent.children.Add(this);
        }
    }
}
