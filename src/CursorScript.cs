/*
 * Makes a UI element follow the mouse, scaled to a 640-unit-wide grid and snapped down to whole
 * units.
 */
using UnityEngine;

public class CursorScript : MonoBehaviour
{
    public bool cursorVisible;
    public Font font;

    private RectTransform rect;

    void Awake()
    {
        Cursor.visible = cursorVisible;
        rect = transform as RectTransform;
        
        if (font != null)
        {
            font.material.mainTexture.filterMode = FilterMode.Point;
        }
    }

    void Update()
    {
        // With Screen.width 1920, a mouse x of 961 becomes 961*640/1920 ≈ 320.33, which the loop
        // floors to 320.
        var mousePos = Input.mousePosition * 640 / Screen.width;

        for (int i = 0; i < 3; i++)
        {
            mousePos[i] = Mathf.Floor(mousePos[i]);
        }

        rect.anchoredPosition = mousePos;
    }
}
