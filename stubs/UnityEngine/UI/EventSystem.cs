// Stand-in for Unity's EventSystem and standalone input module: UI raycasts against Graphics, and a small pointer simulation for hosts and tests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        const float DragThreshold = 10f;

        static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        [NonSerialized] PointerEventData m_Pointer;
        [NonSerialized] bool m_Pressed;
        [NonSerialized] readonly List<GameObject> m_Hovered = new List<GameObject>();

        // The first enabled event system, as in Unity.
        public static EventSystem current => s_Systems.Count > 0 ? s_Systems[0] : null;

        void OnEnable() => s_Systems.Add(this);

        void OnDisable() => s_Systems.Remove(this);

        // Screen positions are in pixels from the bottom left. The rule: a Graphic is hit when it is active and enabled,
        // a raycastTarget, its nearest Canvas is enabled and carries an enabled GraphicRaycaster, no CanvasGroup above it
        // blocks raycasts, and the pointer lies inside the quad of its RectTransform's world corners (world units are taken as
        // screen pixels, as for a screen space overlay canvas). Topmost first: higher Canvas sortingOrder first, then the
        // Graphic drawn later in hierarchy order (children after their parent, later siblings after earlier ones).
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hits = new List<(GameObject gameObject, int sortingOrder, int[] path)>();
            foreach (var raycaster in FindObjectsOfType<GraphicRaycaster>())
            {
                var canvas = raycaster.GetComponent<Canvas>();
                if (canvas == null || !canvas.isActiveAndEnabled) continue;
                foreach (var graphic in canvas.GetComponentsInChildren<Graphic>())
                {
                    if (graphic.isActiveAndEnabled && graphic.raycastTarget && graphic.canvas == canvas && graphic.Raycast(eventData.position))
                        hits.Add((graphic.gameObject, canvas.sortingOrder, HierarchyPath(graphic.transform)));
                }
            }
            raycastResults.AddRange(hits.OrderByDescending(h => h.sortingOrder).ThenByDescending(h => h.path, PathOrder.Instance)
                .Select(h => new RaycastResult { gameObject = h.gameObject }));
        }

        static int[] HierarchyPath(Transform t)
        {
            var path = new List<int>();
            for (; t != null; t = t.parent) path.Insert(0, t.GetSiblingIndex());
            return path.ToArray();
        }

        // Hierarchy draw order: an ancestor comes before its descendants, earlier siblings before later ones.
        sealed class PathOrder : IComparer<int[]>
        {
            public static readonly PathOrder Instance = new PathOrder();

            public int Compare(int[] a, int[] b)
            {
                for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
                {
                    if (a[i] != b[i]) return a[i].CompareTo(b[i]);
                }
                return a.Length.CompareTo(b.Length);
            }
        }

        // Host and test entry: one pointer sample (screen position, whether the left button is held) on the current event
        // system, handled as the input module does each frame: press (down), release (up, click or drop, end drag),
        // hover (exit and enter), then drag (begin drag past 10 pixels from the press, drag).
        public static void SimulatePointer(Vector2 screenPosition, bool pressed) => current?.ProcessPointer(screenPosition, pressed);

        // Host and test entry: a left click at a screen position, pressed and released in place.
        public static void SimulateClick(Vector2 screenPosition)
        {
            SimulatePointer(screenPosition, true);
            SimulatePointer(screenPosition, false);
        }

        void ProcessPointer(Vector2 position, bool pressed)
        {
            bool first = m_Pointer == null;
            var data = m_Pointer ??= new PointerEventData(this);
            data.delta = first ? Vector2.zero : position - data.position;
            data.position = position;
            var hits = new List<RaycastResult>();
            RaycastAll(data, hits);
            GameObject over = hits.Count > 0 ? hits[0].gameObject : null;

            if (pressed && !m_Pressed) Press(data, over);
            if (!pressed && m_Pressed) Release(data, over);
            m_Pressed = pressed;
            HoverTo(data, over);
            Drag(data);
        }

        void Press(PointerEventData data, GameObject over)
        {
            data.eligibleForClick = true;
            data.delta = Vector2.zero;
            data.dragging = false;
            data.pressPosition = data.position;
            HoverTo(data, over);

            data.pointerPress = ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.pointerDownHandler)
                                ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
        }

        void Release(PointerEventData data, GameObject over)
        {
            if (data.pointerPress != null) ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
            else if (data.pointerDrag != null && data.dragging)
                ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.dropHandler);
            data.eligibleForClick = false;
            data.pointerPress = null;
            if (data.pointerDrag != null && data.dragging) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            data.pointerDrag = null;
        }

        void Drag(PointerEventData data)
        {
            if (data.pointerDrag == null || data.delta.sqrMagnitude == 0f) return;
            if (!data.dragging && (data.pressPosition - data.position).sqrMagnitude >= DragThreshold * DragThreshold)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                data.dragging = true;
            }
            if (!data.dragging) return;
            if (data.pointerPress != data.pointerDrag)
            {
                if (data.pointerPress != null) ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                data.eligibleForClick = false;
                data.pointerPress = null;
            }
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
        }

        // Exit is sent to the objects left, from the old one up to the parent shared with the new one; enter likewise to the new ones.
        void HoverTo(PointerEventData data, GameObject target)
        {
            if (target == null || data.pointerEnter == null)
            {
                foreach (var go in m_Hovered.ToArray()) ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
                m_Hovered.Clear();
                data.pointerEnter = null;
                if (target == null) return;
            }
            if (data.pointerEnter == target) return;
            Transform common = null;
            for (var t = data.pointerEnter == null ? null : data.pointerEnter.transform; t != null && common == null; t = t.parent)
            {
                if (target.transform.IsChildOf(t)) common = t;
            }
            if (data.pointerEnter != null)
            {
                for (var t = data.pointerEnter.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
                    m_Hovered.Remove(t.gameObject);
                }
            }
            data.pointerEnter = target;
            for (var t = target.transform; t != null && t != common; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
                m_Hovered.Add(t.gameObject);
            }
        }
    }

    public class StandaloneInputModule : UIBehaviour { }
}
