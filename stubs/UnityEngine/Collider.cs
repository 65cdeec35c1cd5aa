// Stand-in for Unity's 3D colliders as the game uses them: box colliders whose world bounds raise OnTriggerEnter/Stay/Exit when they start, keep and stop overlapping a trigger.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Behaviour
    {
        static readonly List<Collider> s_Enabled = new List<Collider>();
        static readonly Contacts s_Contacts = new Contacts("", null);

        [SerializeField] internal bool m_IsTrigger;

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        // The world-space axis-aligned box around the collider.
        public abstract Bounds bounds { get; }

        void OnEnable()
        {
            if (!s_Enabled.Contains(this)) s_Enabled.Add(this);
        }

        void OnDisable() => s_Enabled.Remove(this);

        // Called by the frame loop once a frame.
        internal static void SendContactMessages()
        {
            var colliders = s_Enabled.Where(c => c.isActiveAndEnabled).ToArray();
            var boxes = colliders.ToDictionary(c => (Component)c, c => c.bounds);
            s_Contacts.Update(colliders, (a, b) => boxes[a].Intersects(boxes[b]), c => ((Collider)c).isTrigger);
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] internal Vector3 m_Center;
        [SerializeField] internal Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        public override Bounds bounds
        {
            get
            {
                Vector3 h = m_Size * 0.5f;
                var box = new Bounds(transform.TransformPoint(m_Center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                    box.Encapsulate(transform.TransformPoint(m_Center + corner));
                }
                return box;
            }
        }
    }
}
