/*
 * Implements an on-screen joystick. Pointer down and drag turn the pointer position inside the
 * background image into a direction of length at most 1 and move the knob image to match, and
 * pointer up recenters both. Horizontal and Vertical return that direction's components and fall
 * back to the keyboard axes when a component is zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private Image bgImage;
    private Image stick;
    private Vector3 direction;

    private void Awake()
    {
        bgImage = GetComponent<Image>();
        stick = transform.GetChild(0).GetComponent<Image>();
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector2 pos;

        if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImage.rectTransform, eventData.position, eventData.pressEventCamera, out pos))
        {
            // Divides by the full size, so an edge of the image is about 0.5 and the doubling
            // below maps it to 1.
            pos.x = (pos.x / bgImage.rectTransform.sizeDelta.x);
            pos.y = (pos.y / bgImage.rectTransform.sizeDelta.y);

            direction = new Vector3(pos.x * 2, 0, pos.y * 2);
            // Clamps the direction to the unit circle. Example: a corner at (0.5, 0.5) doubles to
            // (1, 1) and normalizes to about (0.71, 0.71).
            direction = (direction.magnitude > 1) ? direction.normalized : direction;

            // The knob travels at most half its own size from the center.
            stick.rectTransform.anchoredPosition = new Vector3(direction.x * (stick.rectTransform.sizeDelta.x / 2), direction.z * (stick.rectTransform.sizeDelta.y / 2));
        }
    }

    public virtual void OnPointerDown (PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public virtual void OnPointerUp (PointerEventData eventData)
    {
        direction = Vector3.zero;
        stick.rectTransform.anchoredPosition = Vector3.zero;
    }

    public float Horizontal()
    {
        if (direction.x != 0)
            return direction.x;
        else
            return Input.GetAxis("Horizontal");
    }

    public float Vertical()
    {
        if (direction.z != 0)
            return direction.z;
        else
            return Input.GetAxis("Vertical");
    }
}
