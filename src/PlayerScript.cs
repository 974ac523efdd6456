using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    [SerializeField] private float speed = 10f;  //variable for acceleration

    private Rigidbody2D rb;
    private Vector2 movement;
    /// <summary>
    /// This is static so enemies can deal damage without a reference; it is reset to 100 in each
    /// scene's Start.
    /// </summary>
    public static int health;
    private Animator animator;

    void Start()
    {
        health = 100;  //start health
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        movement = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));  //vector that aligns with the players controls, magnitude is 0 to 1
        animator.SetFloat("Speed", movement.magnitude);  //if no movement play idle animation
    }

    void FixedUpdate()
    {
        movePlayer(movement);  //movePlayer
    }

    private void movePlayer(Vector2 direction)
    {
        // The step is speed times the physics delta; full input at 10 speed moves 0.2 units per
        // 0.02 s step.
        rb.MovePosition((Vector2)transform.position + direction * speed * Time.deltaTime);  //move with method specified in Rigidbody2D
    }

    public static void TakeDamage(int damage)
    {
        health -= damage;
        // HealthCounterText is looked up by name on every hit, so each level needs one.
        TextMeshProUGUI healthCounterText = GameObject.Find("HealthCounterText").GetComponent<TextMeshProUGUI>();
        healthCounterText.text = health.ToString();  
        // <= 0 so overshooting damage still kills; for example, 5 health taking 10 damage.
        if (health <= 0)
        {
            PlayerDeath();  //if hp 0 or less call death method
        }
    }

    public static void PlayerDeath()
    {
        float waitTime = 4;
        TextMeshProUGUI scorePoints;
        scorePoints = GameObject.Find("ScorePointsText").GetComponent<TextMeshProUGUI>();
        PlayerPrefs.SetInt("CurrentScore", int.Parse(scorePoints.text));  //the text already holds the score carried from earlier levels
        float waitEnd = Time.realtimeSinceStartup + waitTime;  //real time, since deltaTime stays the same within a frame
        while (waitTime > 0)
        {
            waitTime = waitEnd - Time.realtimeSinceStartup;  //wait few seconds to let sound effect play through before changing scene
        }
        // The final score scene must stay at build index 5.
        SceneManager.LoadScene(5);  //loadscene to final score scene with index 5
    }
}
