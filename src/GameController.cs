/*
 * Keeps one persistent instance holding the player's health, score, experience, stage and level,
 * and each frame turns accumulated experience into level-ups. Start and Update look up the player,
 * experience bar and message text by tag, and Update looks them up again whenever they are
 * missing. Update checks the eight thresholds in expToLvl_ in ascending order. Each level-up sets
 * the player's evolution, shows the message, changes some background music volumes and plays a
 * sound. UpdateEXPBar then draws progress within the current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to run Awake, so the surviving object's state can be reached
    /// through this static field.
    /// </summary>
    public static GameController gameController;
    public int health;
    public float score;
    public float exp;
    public Image expBar;
    /// <summary>
    /// Cumulative experience totals: index k is the exp needed to reach level k+1. Update evaluates
    /// indices 0 to 7 every frame, so the array needs at least eight entries, and they must rise
    /// for the bar fraction to stay between 0 and 1.
    /// </summary>
    public float[] expToLvl_;
    public Text messageText;
    public int stage;
    /// <summary>
    /// Levels gained so far, 0 to 8; each threshold check also requires the matching level, so
    /// every level-up fires once.
    /// </summary>
    public int currentLvl;

    public GameObject helperBot1;
    public GameObject helperBot2;

    private PlayerController playerController;

	// Use this for initialization
	void Awake()
    {
        // The first instance is kept across scene loads and becomes the shared one; any later copy
        // destroys itself so that only one object holds this state.
        if(gameController == null)
        {
            DontDestroyOnLoad(this.gameObject);
            gameController = this;
        }
        else if(gameController != this)
        {
            Destroy(this.gameObject);
        }

        
    }

    void Start () {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        expBar = GameObject.FindGameObjectWithTag("ExpBar").GetComponent<Image>();
        messageText = GameObject.FindGameObjectWithTag("Message").GetComponent<Text>();

        // Starts the bar empty; UpdateEXPBar eases it towards the real fraction.
        expBar.fillAmount = 0f;
	}
	
	// Update is called once per frame
	void Update () {
        // References into a scene compare equal to null once that scene's objects are destroyed,
        // so they are found again here. The player lookup first checks that a tagged object exists
        // before calling GetComponent on it.
        if (expBar == null)
        {
            expBar = GameObject.FindGameObjectWithTag("ExpBar").GetComponent<Image>();
        }
        if (playerController == null && GameObject.FindGameObjectWithTag("Player"))
        {
            playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        }
        if (messageText == null)
        {
            messageText = GameObject.FindGameObjectWithTag("Message").GetComponent<Text>();
        }

        // The checks run in order and each one advances currentLvl, so if exp passes expToLvl_[0]
        // and expToLvl_[1] in the same frame, both blocks run and the player reaches level 2 that
        // frame.
        if (exp >= expToLvl_[0] && currentLvl == 0)
        {
            playerController.evolution = 1;
            currentLvl = 1;

            messageText.enabled = true;

            BGMSingleton.bGMSingleton.bgm[4].volume = 1;
            MainSFXControllerScript.sFXSingleton.audioClips[10].Play();
        }
        if (exp >= expToLvl_[1] && currentLvl == 1)
        {
            playerController.evolution = 2;
            currentLvl = 2;
           
            messageText.enabled = true;

            BGMSingleton.bGMSingleton.bgm[5].volume = 0.2f;
            MainSFXControllerScript.sFXSingleton.audioClips[10].Play();
        }
        if (exp >= expToLvl_[2] && currentLvl == 2)
        {
            playerController.evolution = 3;
            currentLvl = 3;
          
            messageText.enabled = true;

            BGMSingleton.bGMSingleton.bgm[3].volume = 1;
            BGMSingleton.bGMSingleton.bgm[5].volume = 0.6f;
            BGMSingleton.bGMSingleton.bgm[0].volume = 0f;
            MainSFXControllerScript.sFXSingleton.audioClips[10].Play();
        }
        if (exp >= expToLvl_[3] && currentLvl == 3)        
        {
            playerController.evolution = 4;
            currentLvl = 4;
            
            messageText.enabled = true;
            // Level 4 turns on the first helper bot, and level 5 turns on the second.
            helperBot1.SetActive(true);
            
            BGMSingleton.bGMSingleton.bgm[6].volume = 0.8f;
            BGMSingleton.bGMSingleton.bgm[5].volume = 0f;
            BGMSingleton.bGMSingleton.bgm[4].volume = 0f;
            BGMSingleton.bGMSingleton.bgm[0].volume = 0.3f;
            MainSFXControllerScript.sFXSingleton.audioClips[10].Play();

            
        }
        if (exp >= expToLvl_[4] && currentLvl == 4)        
        {
            playerController.evolution = 5;
            currentLvl = 5;
            
            messageText.enabled = true;
            helperBot2.SetActive(true);

            BGMSingleton.bGMSingleton.bgm[6].volume = 0f;
            BGMSingleton.bGMSingleton.bgm[5].volume = 0.3f;
            MainSFXControllerScript.sFXSingleton.audioClips[10].Play();
        }
        if (exp >= expToLvl_[5] && currentLvl == 5)           
        {
            playerController.evolution = 6;
            currentLvl = 6;
           
            messageText.enabled = true;

            BGMSingleton.bGMSingleton.bgm[7].volume = 0;
            BGMSingleton.bGMSingleton.bgm[0].volume = 0f;
            MainSFXControllerScript.sFXSingleton.audioClips[10].Play();
        }
        if (exp >= expToLvl_[6] && currentLvl == 6)           
        {
            playerController.evolution = 7;
            currentLvl = 7;
            
            messageText.enabled = true;

            MainSFXControllerScript.sFXSingleton.audioClips[10].Play();

        }
        if(exp >= expToLvl_[7] && currentLvl == 7)          
        {
            playerController.evolution = 8;
            currentLvl = 8;
            
            messageText.enabled = true;

            MainSFXControllerScript.sFXSingleton.audioClips[10].Play();
        }

        UpdateEXPBar();
    }

    /// <summary>
    /// Target fraction: below level 1 it is exp / expToLvl_[0]; at levels 1 to 7 it is (exp -
    /// previous threshold) / (next threshold - previous threshold); from level 8 the bar is
    /// emptied. A rise is eased by a 10% Lerp each frame, while a drop, such as the reset right
    /// after a level-up, is applied at once.
    /// </summary>
    public void UpdateEXPBar()
    {
       if(currentLvl == 0)
        {
            if (expBar.fillAmount < exp / expToLvl_[0])
            {
                expBar.fillAmount = Mathf.Lerp(expBar.fillAmount, exp / expToLvl_[0], 0.1f);
            }
            else
            {
                expBar.fillAmount = exp / expToLvl_[0];
            }
        }
        if(currentLvl >= 1 && currentLvl <= 7)
        {
            // Example: with thresholds 100 and 250 at level 1 and exp 175, the target is (175 -
            // 100) / (250 - 100) = 0.5, and a bar at 0.2 moves to 0.2 + 0.1 * 0.3 = 0.23 this
            // frame.
            float diffToLvlReached = expToLvl_[currentLvl] - expToLvl_[currentLvl - 1];
            float diffFromPrevLvl = exp - expToLvl_[currentLvl - 1];

            if (expBar.fillAmount < diffFromPrevLvl / diffToLvlReached)
            {
                expBar.fillAmount = Mathf.Lerp(expBar.fillAmount, diffFromPrevLvl / diffToLvlReached, 0.1f);
            }
            else
            {
                expBar.fillAmount = diffFromPrevLvl / diffToLvlReached;
            }
        }
        if(currentLvl >= 8)
        {
            expBar.fillAmount = 0f;
        }
    }
}
