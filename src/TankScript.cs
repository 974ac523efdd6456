using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slow chaser that deals 15 contact damage at most once per second.
/// </summary>
public class TankScript : MonoBehaviour
{
    [SerializeField] float speed = 2.0f;  //variable for acceleration to max speed
    private GameObject player;
    private Rigidbody2D rb;
    private Vector2 direction;
    private bool doDamage;  //bool for controll should enemy do damage to player

    void Start()
    {
        doDamage = true;  //enemy should damage player
        player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        direction.x = player.transform.position.x - transform.position.x;  //direction vector
        direction.y = player.transform.position.y - transform.position.y;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));  //tank rotates toward player at all time
    }

    private void FixedUpdate()
    {
        moveTank(direction);
    }

    private void moveTank(Vector2 direction)
    {
        // Direction is normalized, so it moves 2 units per second at any distance.
        rb.MovePosition((Vector2)transform.position + direction.normalized * speed * Time.deltaTime);  // tanks moves toward player
    }

    void OnCollisionStay2D(Collision2D collision) //player is touching the tank still after initial contact
    {
        // Stay fires every physics step while touching; doDamage limits damage to one hit per
        // second.
        if (collision.transform.tag == "Player" && doDamage == true)
        {
            StartCoroutine(DamagePlayer());  //can only start a coroutine from a monobehavior
        }
    }

    IEnumerator DamagePlayer()
    {
        doDamage = false;    //after initial damage. no damage last 1 second
        PlayerScript.TakeDamage(15);
        yield return new WaitForSeconds(1);
        doDamage = true;
    }
}
