/*
 * Shows the top leaderboard entry's name and score: it starts a download, checks the ready flag
 * once a second, then fills both texts from entry 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GrandChampionText : MonoBehaviour {
    public HighscoresDreamlo highscoresDreamlo;
    public Text nameText;
    public Text scoreText;


    // Use this for initialization
    void Start () {
        SetText();
    }


    public void SetText()
    {
        StartCoroutine("DoLast");


    }
    IEnumerator DoLast()
    {
        highscoresDreamlo.DownloadHighscores();
        // The download clears ready when it starts and sets it only after a successful parse, so
        // this loop waits for fresh data rather than reading an older list.
        while (!highscoresDreamlo.ready)
        {
            yield return new WaitForSeconds(1);
        }

        nameText.text = highscoresDreamlo.highscoresList[0].username;
        scoreText.text = highscoresDreamlo.highscoresList[0].score.ToString();
    }
}
