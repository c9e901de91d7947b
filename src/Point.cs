/*
 * Lets the object be dragged with the mouse: a left click on it sets the held flag, and while
 * held, every frame moves it to the cursor.
 */
using UnityEngine;

public class Point : MonoBehaviour
{
    bool isHeld;

    void Update()
    {
        if (isHeld)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The z from the camera conversion is replaced with 0 so the point stays on the z = 0
            // plane.
            transform.localPosition = new Vector3(pos.x, pos.y, 0);
        }
    }

    private void OnMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isHeld = true;
        }
    }

    private void OnMouseUp()
    {
        isHeld = false;
    }
}
