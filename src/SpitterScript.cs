using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Closes in to distanceFromPlayer, then stops regularly to fire one bullet.
/// </summary>
public class SpitterScript : MonoBehaviour
{
    [SerializeField] float speed = 5.0f;  //variable for acceleration to max speed
    public GameObject bullet;  //bullet object that this enemy shoots

    public float distanceFromPlayer = 2.0f;  //when close enough to player enemy should stop moving
    private bool shoot;  //bool for controll should enemy shoot
    private bool move = true;  //enemy should always start moving close to player

    private GameObject player;
    private Rigidbody2D rb;
    private Vector2 direction;
    private Animator animator;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        StartCoroutine(ShootCounter());  //start shoot timer
    }

    private void Update()
    {
        direction.x = player.transform.position.x - transform.position.x;  //direction vector
        direction.y = player.transform.position.y - transform.position.y;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));  //enemy rotates towards player

        // Plays the walking animation only when approaching and not in a shot cycle.
        animator.SetBool("isMoving", move && !shoot); //if moves set animation parameter is moving true
    }

    /// <summary>
    /// A 7 second cycle: 5 s free, 1 s stopped before firing, then 1 s stopped after.
    /// </summary>
    IEnumerator ShootCounter()
    {
        while(true)
        {
            yield return new WaitForSeconds(5);  //wait 5 seconds without shooting (bullet contact making damage)
            shoot = true;  //should we shoot boolean
            // moveSpitter also zeroes velocity each physics step while shoot is true, so it stands
            // still for both seconds.
            rb.velocity = Vector3.zero;  //velocity gets cancelled so the bullet wont be effected by earlier movement
            yield return new WaitForSeconds(1);
            Shoot();  //actually shoot
            yield return new WaitForSeconds(1);
            shoot = false;  //stop trying to shoot
        }
    }

    void FixedUpdate()
    {
        // Compared against the unnormalized direction, so the distance is in world units.
        if (direction.magnitude > distanceFromPlayer)  //if havent reached distance from player should move toward player
        {
            move = true;
        }
        else  //when close enough stop and try to shoot
        {
            move = false;
        }
        moveSpitter(direction);
    }

    private void moveSpitter(Vector2 direction)
    {
        if (move == true && shoot == false)
        {
            // The step is speed times the physics delta, for example 5 × 0.02 = 0.1 units per
            // step.
            rb.MovePosition((Vector2)transform.position + direction.normalized * speed * Time.deltaTime);  //move enemy toward position
        }
        else
        {
            rb.velocity = Vector3.zero;  //velocity gets cancelled to shoot
        }
        
    }

    private void Shoot()  //instantiate bullet
    {
        // The bullet aims itself at the player in its own Start, so this rotation only sets how it
        // looks.
        Instantiate(bullet, transform.position, transform.rotation);
    }
}
