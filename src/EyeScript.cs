using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chases the player with forces and deals 10 contact damage at most once per second.
/// </summary>
public class EyeScript : MonoBehaviour
{
    private GameObject player;
    private Rigidbody2D rb;
    private Vector2 direction;

    public float maxSpeed = 4.0f;  //variabel for max speed
    [SerializeField] float speed = 5.0f;  //variable for acceleration to max speed
    private bool doDamage;

    void Start()
    {
        doDamage = true;
        player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        // Recomputed every frame and read by FixedUpdate; it is left unnormalized here.
        direction.x = player.transform.position.x - transform.position.x;  //direction vector
        direction.y = player.transform.position.y - transform.position.y;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // Only the first child turns, so the body's physics rotation is untouched.
        transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));  //the ball rotates at the direction it's moving
 
        float magnitude = Vector3.Magnitude(rb.velocity);  //current speed
        // This is a soft cap: at speed 6 with max 4, it pushes back with 2 against the motion, so
        // speed can briefly exceed maxSpeed.
        if (magnitude > maxSpeed)  //if to fast add force to slow down
        {
            float extraSpeed = magnitude - maxSpeed;
            var speedVector = rb.velocity.normalized * extraSpeed;
            rb.AddForce(-speedVector);
        }
    }

    private void FixedUpdate()  
    {
        moveEye(direction);
    }

    private void moveEye(Vector2 direction)
    {
        // Normalizing keeps the push the same at any distance from the player.
        rb.AddForce(direction.normalized * speed * Time.deltaTime);  //direction has to be normalized
    }

    void OnCollisionStay2D(Collision2D collision) //player stays in collider
    {
        // doDamage keeps contact damage to one hit per second while touching.
        if (collision.transform.tag == "Player" && doDamage == true)
        {
            StartCoroutine(DamagePlayer());  //can only start a coroutine from a monobehavior
        }
    }

    IEnumerator DamagePlayer()
    {
        doDamage = false;  //no damage last 1 second
        PlayerScript.TakeDamage(10);
        yield return new WaitForSeconds(1);
        doDamage = true;
    }
}
