using UnityEngine;

[System.Serializable]
public class HighscoreType  //type that contains a name(could have used username to get name from maybe) 
{
    public string name;
    public int score;

    public HighscoreType()
    {
        name = "";
        score = 0;
    }

    public HighscoreType(string name, int score)
    {
        this.name = name;
        this.score = score;
    }

    /// <summary>
    /// Sorts in descending order: returns 1 when a is lower, so higher scores come first; ties
    /// compare equal.
    /// </summary>
    public static int scoreCompare(HighscoreType a, HighscoreType b)  //used to sort with highest score first
    {
        if (a.score < b.score)
        {
            return 1;
        }
        if (a.score > b.score)
        {
            return -1;
        }
        return 0;
    }
}
