/*
 * Lets the mouse drag its object at an unchanged screen depth, and puts it back where it stood at
 * Awake when the button is released.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public static bool isHammering;

    Vector3 _start_Position;

    void Awake()
    {
        _start_Position = transform.position;
    }

    void OnMouseDrag()
    {
        Vector3 pz = Camera.main.WorldToScreenPoint(transform.position);
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, pz.z));
    }

    void OnMouseUp()
    {
        transform.position = _start_Position;
    }
}
