using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells its listeners when a pointer goes down or up on its object, as GameView's pedals need.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onDown;

    public VoidDelegate onUp;

    public static EventTriggerListener Get(GameObject go)
    {
        return go.GetOrCreateComponent<EventTriggerListener>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
}
