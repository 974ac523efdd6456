using UnityEngine;

/// <summary>
/// Keeps the camera centred on the player in x and y only.
/// </summary>
public class CameraFollowPlayerScript : MonoBehaviour
{
    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        // Looks up the Player-tagged object once; Update needs it in the scene from the start.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {   //using update so that there is no stutter with the camera and player movement
        // Copies only x and y; the camera keeps its own z depth, so the 2D scene stays in view.
        transform.position =new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);

    }
}
