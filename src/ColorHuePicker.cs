/*
 * Sends a color's hue as the drag point's x, and broadcasts dragged x as hue.
 */
using UnityEngine;

public class ColorHuePicker : MonoBehaviour
{
    private void SetColor(HSBColor color)
    {
        SendMessage("SetDragPoint", new Vector3(color.h, 0, 0));
    }

    private void OnDrag(Vector3 point)
    {
        transform.parent.BroadcastMessage("SetHue", point.x);
    }
}
