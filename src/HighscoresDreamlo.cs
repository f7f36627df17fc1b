/*
 * Talks to an online leaderboard over HTTP in coroutines. AddNewHighscore sends a name and score
 * to the add path under privateCode. On success, it hides the object tagged Highscore and shows
 * and refreshes the high-score panel. DownloadHighscores fetches the pipe-separated list under
 * publicCode and parses it into highscoresList, then raises ready for callers that poll it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class HighscoresDreamlo : MonoBehaviour {
    public string    privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
    public string    publicCode = "YOUR_DREAMLO_PUBLIC_CODE";
    private const string  webURL = "http://dreamlo.com/lb/";
    /// <summary>
    /// False while a download is running or after one fails; true only once a fresh list has been
    /// parsed.
    /// </summary>
    public bool ready;
    public Highscore[] highscoresList;
    private GameObject highscoreGet;

    void Start()
    {
        // FindGameObjectWithTag finds active objects only, so the panel is cached before it is
        // hidden, and later code uses this reference to show it again.
        if (GameObject.FindGameObjectWithTag("HighscoreGet"))
        {
            highscoreGet = GameObject.FindGameObjectWithTag("HighscoreGet");
            highscoreGet.SetActive(false);
        }
    }

    void Awake()
    {

    }
    
    public void AddNewHighscore(string username, int score)
    {
        StartCoroutine(UploadNewHighscore(username, score));
    }

    IEnumerator UploadNewHighscore(string username, int score)
    {
        // The username is URL-escaped because it goes into the request path; the score is added as
        // its decimal text.
        WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(username) + "/" + score);
        yield return www;

        if(string.IsNullOrEmpty(www.error))
        {
            print("Upload successful");

            var highscoreTrigger = GameObject.FindGameObjectWithTag("Highscore");
            if (highscoreTrigger)
            {
                highscoreTrigger.SetActive(false);
            }
            

            highscoreGet.SetActive(true);
            highscoreGet.GetComponent<SetHighScoreText>().SetText();
            
        }
        else
        {
            print("Error uploading" + www.error);
        }
    }

    public void DownloadHighscores()
    {
        StartCoroutine("DownloadHighscoresFromDatabase");
    }

    IEnumerator DownloadHighscoresFromDatabase()
    {
        ready = false;
        WWW www = new WWW(webURL + publicCode + "/pipe/");
        yield return www;

        if(string.IsNullOrEmpty(www.error))
        {
            FormatHighscore(www.text);
            ready = true;
        }
        else
        {
            print ("Error downloading" + www.error);
        }
    }

    void FormatHighscore(string textStream)
    {
        // Each non-empty line is one entry, with name and score separated by '|'. For example, the
        // body "alpha|120\nbeta|90\n" gives two entries, (alpha, 120) then (beta, 90), in the
        // order the service sends them.
        string[] entryList = textStream.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        highscoresList = new Highscore[entryList.Length];

        for(int i = 0; i < entryList.Length; i++)
        {
            string[] entryInfo = entryList[i].Split(new char[] { '|' });
            string username = entryInfo[0];
            if(entryInfo[1] != null)
            {
                // int.Parse throws if the score field is not a plain integer.
                int score = int.Parse(entryInfo[1]);
                highscoresList[i] = new Highscore(username, score);
            }
        }
    }

    /// <summary>
    /// One leaderboard row as parsed from a download.
    /// </summary>
    public struct Highscore
    {
        public string username;
        public int score;

        public Highscore (string _username, int _score)
        {
            username = _username;
            score = _score;
        }
    }

}
