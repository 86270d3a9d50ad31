// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): images,
// texts and buttons with rects measured from the screen's centre; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class GraphicRaycaster : MonoBehaviour
    {
        // Lists the active graphics under this object whose rect holds the pointer.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            foreach (Graphic graphic in Player.Live<Graphic>())
            {
                bool under = false;
                for (Transform t = graphic.transform; t != null; t = t.parent)
                {
                    under |= t == transform;
                }
                // Only anchoredPosition and sizeDelta are used, measured from the screen centre;
                // anchors, pivot, scale and raycastTarget are ignored. Results come in scene
                // order, not sorted front to back as Unity's raycaster returns them.
                if (under && graphic.transform is RectTransform rect
                    && Math.Abs(eventData.position.x - Screen.width / 2f - rect.anchoredPosition.x) <= rect.sizeDelta.x / 2
                    && Math.Abs(eventData.position.y - Screen.height / 2f - rect.anchoredPosition.y) <= rect.sizeDelta.y / 2)
                {
                    resultAppendList.Add(new RaycastResult { gameObject = graphic.gameObject });
                }
            }
        }
    }
}
