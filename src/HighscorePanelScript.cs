using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class HighscorePanelScript : MonoBehaviour
{
    
    [SerializeField] GameObject highscorePanel;
    [SerializeField] GameObject highscoreElement;
    /// <summary>
    /// Also caps the saved list in LevelManagerScript.UpdateHighscoreJson.
    /// </summary>
    public static int maxNumOfScores = 5;  // could have made the program to diplay any amount of highscores but for time constraints and for being too much to display will limit it

    public void OpenHighscorePanel()  //called from the open highscores button   
    {
        List<HighscoreType> dataFromJson = FileHandler.ReadFromJson<HighscoreType>("Highscores.json");
        // A missing file gives an empty list, so no rows are added.
        if (dataFromJson != null)
        {
            // Rows go under the panel's second child; CloseHighscorePanel clears the same child.
            GameObject container = highscorePanel.transform.GetChild(1).gameObject;
            int arraySize;
            // Entries are expected to be sorted highest first already by the saving code.
            if (dataFromJson.Count > maxNumOfScores)
            {
                arraySize = maxNumOfScores;  //to not exceed the max amount of displayed score
            }
            else
            {
                arraySize = dataFromJson.Count;  //less scores than max score amount
            }
            for (int i = 0; i < arraySize; ++i)
            {  //put scores to display under container
                GameObject newScore = Instantiate(highscoreElement, container.transform);
                newScore.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = dataFromJson[i].name;
                newScore.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = dataFromJson[i].score.ToString();
            }
        }
        highscorePanel.SetActive(true);
    }

    public void CloseHighscorePanel()  //called from the close highscores button
    {
        // Clearing on close stops rows piling up when the panel is opened again.
        foreach (Transform child in highscorePanel.transform.GetChild(1))  //destroy all elements that were instantiated as a child
        {
            Destroy(child.gameObject);
        }
        
        highscorePanel.SetActive(false);
    }
}
