/*
 * Stores the colour sent by an OnColorChange message and draws it as a hex label.
 */
using UnityEngine;

public class ExampleColorReceiver : MonoBehaviour
{
    private Color color;

    void OnColorChange(HSBColor color)
    {
        this.color = color.ToColor();
    }

    void OnGUI()
    {
        Rect parentRect = Camera.main.pixelRect;
        Rect labelRect = new Rect(parentRect.center.x + parentRect.height / 6 + 50, parentRect.center.y, 100, 100);
        GUI.Label(labelRect,
                  "#" + ToHex(color.r) + ToHex(color.g) + ToHex(color.b)
        );
    }

    string ToHex(float n)
    {
        // Each channel becomes two hex digits, e.g. 0.02 gives 5, padded to "05".
        return ((int)(n * 255)).ToString("X").PadLeft(2, '0');
    }
}
