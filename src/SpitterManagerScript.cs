using UnityEngine;

public class SpitterManagerScript : EnemyManager
{
    private int health;

    private void Start()
    {
        health = 1;  // 1 hp
    }

    public override void Hit()
    {
        --health;
        // Checks == 0, so extra hits in one frame never score twice.
        if (health == 0)  //if hp 0 call death method with 4 points
        {
            Death(4);
        }
    }
}
