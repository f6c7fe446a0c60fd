// Stand-in for UnityEngine.EventSystems (outside code: Unity's UI package): the EventSystem raycasts the
// active UI graphics under a point, topmost first, and each frame sends pointer down, up and exit for
// the first touch to what is under it, as Unity's input module does; EventTrigger passes them on.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    /// <summary>
    /// The four members here are numbered from zero in this order, whereas Unity's enum starts with
    /// PointerEnter and has many more values, so the integer values differ.
    /// </summary>
    public enum EventTriggerType { PointerExit, PointerDown, PointerUp, PointerClick }

    /// <summary>
    /// Unlike Unity's EventTrigger, this one handles no click, enter or drag events. An entry left
    /// at the default PointerClick is therefore never invoked.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.ToArray())
            {
                if (e.eventID == id) e.callback.Invoke(eventData);
            }
        }

        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public int pixelDragThreshold = 10;

        private GameObject hovered;
        private GameObject pressed;

        private void OnEnable() { current = this; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            List<RaycastResult> hits = new List<RaycastResult>();
            foreach (GameObject go in Engine.SceneObjects(false))
            {
                Graphic g = go.GetComponent<Graphic>();
                if (g != null && g.enabled && g.raycastTarget && Hit(g, eventData.position))
                {
                    hits.Add(new RaycastResult { gameObject = go });
                }
            }
            hits.Reverse();
            raycastResults.AddRange(hits);
        }

        private static bool Hit(Graphic g, Vector2 point)
        {
            RectTransform rt = g.transform as RectTransform;
            Vector3 s = rt == null ? Vector3.zero : rt.lossyScale;
            if (s.x == 0 || s.y == 0) return false;
            Vector3 local = rt.InverseTransformPoint(new Vector3(point.x, point.y, 0));
            Rect r = rt.rect;
            if (local.x < r.xMin || local.x > r.xMax || local.y < r.yMin || local.y > r.yMax) return false;
            Image image = g as Image;
            if (image == null || image.sprite == null || image.alphaHitTestMinimumThreshold <= 0) return true;
            Texture2D tex = image.sprite.texture;
            // Maps the rect across the whole texture, whereas Unity's Image samples only the
            // sprite's own area of its texture and allows for the image type and preserved aspect.
            int px = (int)((local.x - r.xMin) / r.width * (tex.width - 1));
            int py = (int)((local.y - r.yMin) / r.height * (tex.height - 1));
            return tex.GetPixel(px, py).a >= image.alphaHitTestMinimumThreshold;
        }

        private static T Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.components)
                {
                    if (c is T h && (!(c is Behaviour b) || b.enabled)) return h;
                }
            }
            return null;
        }

        private void Update()
        {
            if (Input.touchCount == 0)
            {
                hovered = null;
                return;
            }
            Touch touch = Input.GetTouch(0);
            PointerEventData data = new PointerEventData(this);
            data.position = touch.position;
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(data, results);
            GameObject now = results.Count > 0 ? results[0].gameObject : null;
            bool released = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;

            if (touch.phase == TouchPhase.Began)
            {
                pressed = now;
                Handler<IPointerDownHandler>(now)?.OnPointerDown(data);
            }
            if (released && pressed != null)
            {
                Handler<IPointerUpHandler>(pressed)?.OnPointerUp(data);
                pressed = null;
            }
            GameObject target = released ? null : now;
            if (hovered != target)
            {
                IPointerExitHandler old = Handler<IPointerExitHandler>(hovered);
                if (old != null && old != Handler<IPointerExitHandler>(target)) old.OnPointerExit(data);
            }
            hovered = target;
        }
    }
}
