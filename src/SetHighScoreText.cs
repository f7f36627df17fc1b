/*
 * Fills the high score panel: SetText starts DoLast, which asks highscoresDreamlo to download and
 * then checks its ready flag once a second. Once the flag is set, entry i fills row i. Rows beyond
 * the downloaded list are blanked, and entries beyond the last row are not shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the high score panel with every downloaded entry once the download has finished.
/// </summary>
public class SetHighScoreText : MonoBehaviour {
    public HighscoresDreamlo highscoresDreamlo;
    public Text[] nameTexts;
    public Text[] scoreTexts;


    public void SetText()
    {
        StartCoroutine("DoLast");
    }

    IEnumerator DoLast()
    {
        highscoresDreamlo.DownloadHighscores();
        while (!highscoresDreamlo.ready)
        {
            yield return new WaitForSeconds(1);
        }

        for (int i = 0; i < nameTexts.Length; i++)
        {
            bool listed = i < highscoresDreamlo.highscoresList.Length;
            nameTexts[i].text = listed ? highscoresDreamlo.highscoresList[i].username : "";
            scoreTexts[i].text = listed ? highscoresDreamlo.highscoresList[i].score.ToString() : "";
        }
    }
}
