using UnityEngine;
using UnityEngine.UI;

public class TankManagerScript : EnemyManager
{
    private int health;

    private void Start()
    {
        health = 3;  // 3 hp
    }

    public override void Hit()
    {
        --health;
        // Takes three hits; == 0 means later hits never score twice.
        if (health == 0)  //if hp is 0 call death method with 8 points
        {
            Death(8);
        }
    }
}
