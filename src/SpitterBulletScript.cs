using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Aims once at spawn and does not steer afterwards.
/// </summary>
public class SpitterBulletScript : MonoBehaviour
{
    public float speed = 300f;
    private Rigidbody2D rb;
    private GameObject player;
    private Vector2 direction;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        // The direction is taken at spawn time; the bullet does not track a moving player.
        direction.x = player.transform.position.x - transform.position.x;
        direction.y = player.transform.position.y - transform.position.y;
        rb.AddForce(direction.normalized * speed);  //spitter enemy rotates toward player in its script
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerScript.TakeDamage(8);  //8 dmg if hit player
        }

        // Destroyed on any trigger contact, not only the player.
        Destroy(gameObject); //destroy if hit player or wall
    }
}
