/*
 * Tracks the run's score and diamonds, updates their texts, reports achievements and leaderboard
 * entries, and raises aim speed as the score climbs. randomScore holds ten thresholds rolled per
 * scene; Update watches for the score hitting one and sets aimSpeed, which Movementscript reads
 * through GetAimSpeed to time the aim animation. OnDeath shows the final and best scores, adds
 * totals to GameController and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreSystem : MonoBehaviour {

    public static ScoreSystem instance = null;

    public int scoreCount;
    public int diamondsCount;
    public int fontSizeOfScoreAndDiamondText;
    public int fontSizeOfDeathPanelScoreAndBestScore;
    public Text diamondText;
    public Text score, deathPanelScore,bestScore;
    
    public int[] randomScore;
    public float aimSpeed = 1.2f;

    
    void SetAimSpeed(float value)
    {
        aimSpeed = value;
    }

    public float GetAimSpeed()
    {
        return aimSpeed;
    }
	// Use this for initialization
	void Awake ()
    {
        // Rolled in Awake so thresholds exist before any Update, and rolled again in Start;
        // randomScore needs at least ten elements.
        GenerateRandomNumbers();
        if (instance == null)
        { instance = this; }
        
    }

    void Start()
    {
        GenerateRandomNumbers();
        diamondsCount = GameController.instance.diamonds;
        diamondText.text = diamondsCount.ToString();
    }

    void GenerateRandomNumbers()
    {
        // Integer ranges exclude the upper bound, so the bands are 5–9, 10–14, 15–19, 20–29 and so
        // on up to 70–79, then 81; they don't overlap, so Update's else-if chain can match at most
        // one.
        randomScore[0] = Random.Range(5, 10);
        randomScore[1] = Random.Range(10, 15);
        randomScore[2] = Random.Range(15, 20);
        randomScore[3] = Random.Range(20, 30);
        randomScore[4] = Random.Range(30, 40);
        randomScore[5] = Random.Range(40, 50);
        randomScore[6] = Random.Range(50, 60);
        randomScore[7] = Random.Range(60, 70);
        randomScore[8] = Random.Range(70, 80);
        randomScore[9] = 81;
    }
	public void AddToScoreAndDisplay () 
	{

        scoreCount++;
        score.text = scoreCount.ToString();

        // Achievements unlock only when the incremented score lands exactly on 10, 20, 30, 40, 50
        // or 100.
        switch (scoreCount)
        {
            case 10:
                {
                    GPSAdapter.instance.UnlockAchievement("CgkI1NXFitgREAIQCg");
                    break;
                }
            case 20:
                {
                    GPSAdapter.instance.UnlockAchievement("CgkI1NXFitgREAIQCw");
                    break;
                }

            case 30:
                {
                    GPSAdapter.instance.UnlockAchievement("CgkI1NXFitgREAIQDA");
                    break;
                }
            case 40:
                {
                    GPSAdapter.instance.UnlockAchievement("CgkI1NXFitgREAIQDQ");
                    break;
                }
            case 50:
                {
                    GPSAdapter.instance.UnlockAchievement("CgkI1NXFitgREAIQDg");
                    break;
                }
            case 100:
                {
                    GPSAdapter.instance.UnlockAchievement("CgkI1NXFitgREAIQDw");
                    break;
                }
        }
        
	}

    public void AddDiamonds(int value)
    {
        diamondsCount = diamondsCount + value;
        diamondText.text = diamondsCount.ToString();
        // Adds to the run display, GameController's stored count and its lifetime total, then
        // saves at once.
        GameController.instance.diamonds += value;
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQEQ",value);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQEg",value);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQEw",value);
        GameController.instance.totalDiamondCounter += value;
        GameController.instance.Save();
       

        
    }

    public void OnDeath()
    {
        AdsAdapter.instance.TryToDisplayInterstitial();
        int highScore = GameController.instance.highScore;
        // A new best is shown, submitted to the leaderboard and written to GameController before
        // Save below; otherwise the stored best is shown.
        if(scoreCount>highScore)
        {
            bestScore.text = scoreCount.ToString();
            GPSAdapter.instance.AddScoreToLeaderboard("CgkI1NXFitgREAIQGA", scoreCount);
            GameController.instance.highScore = scoreCount;
        }
        else
        {
            bestScore.text = highScore.ToString();
        }
        deathPanelScore.text = scoreCount.ToString();

        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQEA", scoreCount);

        // Builds the share text from the final score so ScreenShot.Share can send it.
        ScreenShot.instance.GenerateShareMessaage();
       
        GameController.instance.totalScoreCounter += scoreCount;
        GameController.instance.Save();
    }

    void SetFont()
    {
    }


    void Update()
    {
        // aimSpeed changes only on a frame where the score equals a threshold and then keeps its
        // value; e.g. with randomScore[0] = 7 it becomes 1.6 at score 7 and stays until
        // randomScore[1] is reached.
        if(scoreCount == randomScore[0])
        {
            aimSpeed = 1.6f;
        }
        else if(scoreCount == randomScore[1])
        {
            aimSpeed = 1.7f;
        }
        else if (scoreCount == randomScore[2])
        {
            aimSpeed = 1.8f;
        }
        else if (scoreCount == randomScore[3])
        {
            aimSpeed = 1.9f;
        }
        else if (scoreCount == randomScore[4])
        {
            aimSpeed = 2f;
        }
        else if (scoreCount == randomScore[5])
        {
            aimSpeed = 2.1f;
        }
        else if (scoreCount == randomScore[6])
        {
            aimSpeed = 2.2f;
        }
        else if (scoreCount == randomScore[7])
        {
            aimSpeed = 2.3f;
        }
        else if (scoreCount == randomScore[8])
        {
            aimSpeed = 2.3f;
        }
        else if (scoreCount == randomScore[9])
        {
            aimSpeed = 2.3f;
        }

    }
}
