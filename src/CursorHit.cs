/*
 * Each LateUpdate, moves this object to the point the mouse ray hits, raised by an offset. Holding
 * Up or Down changes the offset by one unit per second. Both head-look controllers then aim at it.
 */
using UnityEngine;

public class CursorHit : MonoBehaviour
{
    public HeadLookController headLook;
    public HeadLookController headLook2;

    private void LateUpdate()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            offset = offset + Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            offset = offset -Time.deltaTime;
        }

        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))

        {
            transform.position = hit.point + offset * Vector3.up;
        }

        // This runs even when the ray misses, so both targets keep the last hit position.
        headLook.target = transform.position;
        headLook2.target = transform.position;

    }

    private float offset = 1.5f;
}
