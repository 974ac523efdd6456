using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies toward the mouse and sets off its blast child on any trigger contact.
/// </summary>
public class GrenadeLauncherBulletScript : MonoBehaviour
{
    public float speed = 1000f;
    public float wait = 1f;

    private GameObject blastArea;
    private Vector3 mouse_pos;
    private Vector3 object_pos;
    private Rigidbody2D rb;

    void Start()
    {
        blastArea = transform.GetChild(0).gameObject;  //getting access to the blast area.
        rb = GetComponent<Rigidbody2D>();
        mouse_pos = Input.mousePosition;
        object_pos = Camera.main.WorldToScreenPoint(transform.position);
        // Direction runs from the bullet's screen position to the mouse.
        mouse_pos.x = mouse_pos.x - object_pos.x;  //direction vector so the bullet doesnt shoot toward the mouse
        mouse_pos.y = mouse_pos.y - object_pos.y;
        rb.AddForce(mouse_pos.normalized * speed);  //direction has to be normalized
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any trigger contact, enemy or not, sets off the blast.
        blastArea.SetActive(true);  //explosion trigger object should be active
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        // Stopping keeps the blast centred where it went off; it lasts for wait seconds.
        rb.velocity = Vector2.zero;  //cancel velocity so the area doesnt move from the stopping point
        yield return new WaitForSeconds(wait);  //wait 1 second
        Destroy(gameObject); //destroy this bullet after hitting an enemy
    }
}
