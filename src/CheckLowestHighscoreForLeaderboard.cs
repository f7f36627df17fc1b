using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads the leaderboard and stores the 20th entry's score as the lowest listed score.
/// </summary>
public class CheckLowestHighscoreForLeaderboard : MonoBehaviour
{
    public HighscoresDreamlo highscoresDreamlo;
    public float lowestHighscore;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("DoLast");
    }

    IEnumerator DoLast()
    {
        highscoresDreamlo.DownloadHighscores();

        //Checks highscore every second to see if highscores are ready to check.
        while (!highscoresDreamlo.ready)
        {
            // Polls once a second and waits as long as ready stays false.
            yield return new WaitForSeconds(1);
        }

        //If it is ready, then grab the lowest highscore.
        lowestHighscore = highscoresDreamlo.highscoresList[19].score;
    }
}
