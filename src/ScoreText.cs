/*
 * Keeps the shared static score, shows it in this Text, and raises the level each time the score
 * lands on a multiple of levelUp, up to level 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
    public int levelUp;//level up score

    public static int score;
    private Text text;
    private bool hasSpeedAdded;//only add speed one time for each score

    void Start()
    {
        score = 0;
        text = GetComponent<Text>();
        hasSpeedAdded = false;
        ScoreUpdate();
    }

    void Update()
    {
        // With levelUp 10, reaching 10 levels up once; the flag blocks repeats while the score
        // stays at 10 and clears at 11.
        if (score % levelUp == 0 && score != 0 && LevelText.level < 5) 
        {//Level up Score 
            if (!hasSpeedAdded)
            {
                LevelText.LevelUp(); 
                hasSpeedAdded = true;
            }
        }
        else
        {
            hasSpeedAdded = false;
        }
    }

    public void ScoreUp()
    {
        score = score + 1;
        ScoreUpdate();
    }

    void ScoreUpdate()
    {
        text.text = "Score: " + score.ToString();
    }
}
