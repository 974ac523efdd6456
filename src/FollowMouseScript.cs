/*
 * Turns this object each frame about z to face the mouse cursor.
 */
using UnityEngine;

public class FollowMouseScript : MonoBehaviour
{
    //mouse position code
    void Update()
    {
        var mouse_pos = Input.mousePosition;
        var object_pos = Camera.main.WorldToScreenPoint(transform.position);
        // Both points are in screen pixels, so their difference is the aim direction.
        mouse_pos.x = mouse_pos.x - object_pos.x;
        mouse_pos.y = mouse_pos.y - object_pos.y;
        var angle = Mathf.Atan2(mouse_pos.y, mouse_pos.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));   //weapon rotates towards mouse     
    }
}
