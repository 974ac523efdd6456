using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Counts down the enemies left across all spawners and moves to the next scene when none remain.
/// </summary>
public class LevelManagerScript : MonoBehaviour
{
    private GameObject[] spawners;
    public static int enemiesLeft;

    // Start is called before the first frame update
    void Start()
    {
        TextMeshProUGUI scorePointsText = GameObject.Find("ScorePointsText").GetComponent<TextMeshProUGUI>();
        scorePointsText.text = PlayerPrefs.GetInt("CurrentScore", 0).ToString();  //display starting score. 0 on first level
        // This is static, so it outlives scenes and must be reset on each load.
        enemiesLeft = 0;
        spawners = GameObject.FindGameObjectsWithTag("EnemySpawner");  //enemies to kill is equal to amount of enemies all spawners will spawn
        for (int i = 0; i < spawners.Length; ++i)
        {
            // Counts planned spawns, not live enemies, so the level never ends between spawns; two
            // spawners of 30 need 60 kills.
            enemiesLeft += spawners[i].GetComponent<EnemySpawnerScript>().numberOfSpawns;
        }
    }
    
    public static void EnemyDied()  //decrement enemiesLeft and call method if all enemies are dead
    {
        --enemiesLeft;
        if (enemiesLeft == 0)
        {
            LevelComplete();
        }
    }
    
    static void LevelComplete()  //loads next scene after all enemies are killed. had to make this static to call from EnemyDied()
    {
        float waitTime = 5;
        var currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        TextMeshProUGUI scorePoints;
        scorePoints = GameObject.Find("ScorePointsText").GetComponent<TextMeshProUGUI>();
        // The score carries over through PlayerPrefs; the text must hold a plain integer or
        // int.Parse throws.
        PlayerPrefs.SetInt("CurrentScore", int.Parse(scorePoints.text));  //save current score for the next scene

        float waitEnd = Time.realtimeSinceStartup + waitTime;  //real time, since deltaTime stays the same within a frame
        while (waitTime > 0)  //wait few seconds before loading scene
        {
            waitTime = waitEnd - Time.realtimeSinceStartup;
        }
        // The next level must have the next build index.
        SceneManager.LoadScene(currentSceneIndex + 1);  //load next scene
    }

    /// <summary>
    /// Keeps the list sorted highest first and cut to maxNumOfScores. For example, five saved
    /// scores plus one new one make six, and the lowest is removed.
    /// </summary>
    public static void UpdateHighscoreJson()  //method for reading highscore.json, comparing current score, removing lowest score if there is allready 5 scores and adding current score
    {
        List<HighscoreType> dataFromJson = FileHandler.ReadFromJson<HighscoreType>("Highscores.json");  
        HighscoreType newScore = new HighscoreType("Player", PlayerPrefs.GetInt("CurrentScore"));
        dataFromJson.Add(newScore);
        dataFromJson.Sort(HighscoreType.scoreCompare);
        while (dataFromJson.Count > HighscorePanelScript.maxNumOfScores)
        {
            dataFromJson.RemoveAt(dataFromJson.Count - 1);
        }
        FileHandler.SaveToJson<HighscoreType>(dataFromJson, "Highscores.json");
    }
}
