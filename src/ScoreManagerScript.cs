/*
 * Keeps the score only as the text of the ScorePointsText label.
 */
using UnityEngine;
using TMPro;

public class ScoreManagerScript : MonoBehaviour
{
    public static void ModifyScorePoints(int amount)  //modify amount subtract or add
    {
        TextMeshProUGUI scorePointsText = GameObject.Find("ScorePointsText").GetComponent<TextMeshProUGUI>();
        // Non-numeric label text makes int.Parse throw.
        scorePointsText.text = (int.Parse(scorePointsText.text) + amount).ToString();
    }
}
