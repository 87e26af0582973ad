using UnityEngine;

public class ShipRenderCamera : MonoBehaviour
{
    public RectTransform renderWindow;
    public Camera cameraSource;

    private void Update()
    {
        // Bottom-left corner of the window, assuming a centred pivot and a sizeDelta given in screen
        // pixels.
        Vector2 pos = new Vector2(renderWindow.position.x - renderWindow.sizeDelta.x / 2, renderWindow.position.y - renderWindow.sizeDelta.y / 2);
        pos.x /= Screen.width;
        pos.y /= Screen.height;

        Vector2 size = renderWindow.sizeDelta;
        size.x /= Screen.width;
        size.y /= Screen.height;

        // The camera's viewport rect is normalised from 0 to 1, hence the division by screen size.
        cameraSource.rect = new Rect(pos.x, pos.y, size.x, size.y);
    }
}
