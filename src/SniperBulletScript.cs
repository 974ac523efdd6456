using UnityEngine;

public class SniperBulletScript : MonoBehaviour
{
    public float speed = 1000f;
    /// <summary>
    /// Starts at 3 and drops by one per enemy hit, so it reaches 0 exactly.
    /// </summary>
    private int leftToPierce;
    private Vector3 mouse_pos;
    private Vector3 object_pos;
    private Rigidbody2D rb;

    void Start()
    {
        // Hits up to three enemies before it is destroyed.
        leftToPierce = 3;
        rb = GetComponent<Rigidbody2D>();
        mouse_pos = Input.mousePosition;
        object_pos = Camera.main.WorldToScreenPoint(transform.position);
        mouse_pos.x = mouse_pos.x - object_pos.x;  //direction vector so the bullet doesnt shoot toward the mouse
        mouse_pos.y = mouse_pos.y - object_pos.y;
        rb.AddForce(mouse_pos.normalized * speed);  //direction has to be normalized

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Triggers other than Enemy or Wall let the bullet pass through.
        if (collision.gameObject.tag == "Enemy")  //if enemy hit the enemy and reduce the amount of times this bullet can pierce
        {
            collision.gameObject.GetComponent<EnemyManager>().Hit();
            --leftToPierce;
            if (leftToPierce == 0)  //if the bullet lost all the piercing ability destroy the bullet
            {
                Destroy(gameObject); //destroy this bullet after hitting an enemy
            }
        }
        else if (collision.gameObject.tag == "Wall")  //if hit the wall just destroy it
        {
            Destroy(gameObject);
        }
    }
}
