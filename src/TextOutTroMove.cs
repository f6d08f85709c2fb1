/*
 * Scrolls this object vertically each frame while no button is held, in the direction of the last
 * swipe.
 */
using UnityEngine;

public class TextOutTroMove : MonoBehaviour
{
    Vector3 mouseDown;
    [SerializeField]
    float speedMove = 0.01f;
    int direction = 1;
	
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 mouseup = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // An upward release sets 1, and a downward or level release sets -1. The step is not
            // multiplied by deltaTime, so it is per frame.
            if (mouseup.y > mouseDown.y)
            {
                direction = 1;
            }
            else
            {
                direction = -1;
            }
        }
        if (Input.GetMouseButton(0) == false)
        {
            transform.position += new Vector3(0, speedMove * direction, 0);
        }
	}
}
