using UnityEngine;

public class MainMenuConfigScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Each new game started from the menu begins with a carried score of zero.
        PlayerPrefs.SetInt("CurrentScore", 0);
    }
}
