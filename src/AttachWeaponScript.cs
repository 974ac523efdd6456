using UnityEngine;

public class AttachWeaponScript : MonoBehaviour
{
    private GameObject player;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {   //use this script to follow player.
        // Copies position, rotation and scale every frame instead of parenting the weapon to the
        // player.
        transform.position = player.transform.position;  //position is different from players position so another script is used to follow the players position because the mouse follower is dependant on its position
        transform.rotation = player.transform.rotation;
        transform.localScale = player.transform.localScale;
    }
}
