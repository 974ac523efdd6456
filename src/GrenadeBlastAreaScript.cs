using UnityEngine;

public class GrenadeBlastAreaScript : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Every enemy entering the area takes one hit.
        if (collision.gameObject.tag == "Enemy")  //if enter trigger and is enemy hit the enemy
        {
            collision.gameObject.GetComponent<EnemyManager>().Hit();
        }
    }
}
