using UnityEngine;
using TMPro;

public class LoadFinalScoreScript : MonoBehaviour
{
    public TextMeshProUGUI scorePoints;

    // Start is called before the first frame update
    void Start()
    {
        scorePoints.text = PlayerPrefs.GetInt("CurrentScore").ToString();  //set final score to display
        // Runs once per death, so each game adds one highscore entry.
        LevelManagerScript.UpdateHighscoreJson();  //update highscore josn now that player has died
    }
}
