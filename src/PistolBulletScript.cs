using UnityEngine;

public class PistolBulletScript : MonoBehaviour
{
    public float speed = 1000f;
    private Vector3 mouse_pos;
    private Vector3 object_pos;
    private Rigidbody2D rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        mouse_pos = Input.mousePosition;
        object_pos = Camera.main.WorldToScreenPoint(transform.position);
        mouse_pos.x = mouse_pos.x - object_pos.x;  //direction vector so the bullet doesnt shoot toward the mouse
        mouse_pos.y = mouse_pos.y - object_pos.y;
        rb.AddForce(mouse_pos.normalized * speed);  //direction has to be normalized
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")  //if tag is enemy hit the enemy
        {
            collision.gameObject.GetComponent<EnemyManager>().Hit();
        }

        Destroy(gameObject); //destroy this bullet after hitting an enemy
    }
}
