/*
 * Drives the main menu's how-to-play and ranking panels and keeps a top-five score table in
 * PlayerPrefs. Awake wires the UIBack and UISubmit input actions to the matching methods, and
 * OnEnable/OnDisable switch that action map on and off with the component. Start loads the five
 * stored scores sorted high to low. AddScore, called from PlayerHealth on game over, merges in a
 * new score and writes the top five back. Opening a panel sets the shared static isPaused and
 * moves InitButton's selection; closing a panel clears isPaused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject howToPlay1;
    public GameObject howToPlay2;
    public GameObject ranking;
    public Text rankingText;
    public static bool isPaused;

    /// <summary>
    /// Kept sorted high to low; after Start it holds five entries, which Ranking and AddScore index
    /// directly.
    /// </summary>
    List<int> playerScores = new List<int>();

    private PlayerInputAcitons controls;
    private void Awake()
    {
        controls = new PlayerInputAcitons();
        controls.GamePlay.UIBack.started += (ctx) =>
        {
            UIBack();
        };
        controls.GamePlay.UISubmit.started += (ctx) =>
        {
            UISubmit();
        };
    }
    private void OnEnable()
    {
        controls.GamePlay.Enable();
    }
    private void OnDisable()
    {
        controls.GamePlay.Disable();
    }
    // Start is called before the first frame update
    void Start()
    {
        isPaused = false;
        UpdateRanking();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void HowToPlay()
    {
        howToPlay1.SetActive(true);
        isPaused = true;
        InitButton.instance.SetHowToPlay();
        InitButton.instance.SetNull();
    }
    public void Ranking()
    {
        // Reads entries 0 to 4, so UpdateRanking must have filled the list first or this throws.
        rankingText.text = playerScores[0].ToString() + "\n" + playerScores[1].ToString() + "\n" + playerScores[2].ToString() 
            + "\n" + playerScores[3].ToString() + "\n" + playerScores[4].ToString();

        ranking.SetActive(true);
        isPaused = true;
        InitButton.instance.SetHowToPlay();
        InitButton.instance.SetNull();
    }
    public void HowToPlayBack1()
    {
        howToPlay1.SetActive(false);
        isPaused = false;
        InitButton.instance.SetHowToPlayBack();
    }
    public void HowToPlayBack2()
    {
        howToPlay2.SetActive(false);
        isPaused = false;
        InitButton.instance.SetHowToPlayBack();
    }

    public void UISubmit()
    {
        // Submit only pages forward from how-to-play page one to page two; in any other panel
        // state it does nothing.
        if(howToPlay1.activeSelf && !howToPlay2.activeSelf)
        {
            howToPlay1.SetActive(false);
            howToPlay2.SetActive(true);
        }
    }
    public void RankingBack()
    {
        ranking.SetActive(false);
        isPaused = false;
        InitButton.instance.SetHowToPlayBack();
    }

    public void UpdateRanking()
    {
        // Keys run from PlayerScore1 to PlayerScore5; a key that was never saved reads as 0, so a
        // fresh install ranks five zeros.
        for (int i = 1; i <= 5; i++)
        {
            playerScores.Add(PlayerPrefs.GetInt("PlayerScore" + i.ToString()));
        }
        //reverse
        playerScores.Sort((a, b) => b.CompareTo(a));
    }
    public void AddScore(int score)
    {
        playerScores.Add(score);
        playerScores.Sort((a, b) => b.CompareTo(a));
        // After the add there are six entries, and index 5 is the lowest: 9,7,5,3,1 plus 4 sorts
        // to 9,7,5,4,3,1 and the 1 is dropped.
        playerScores.RemoveAt(5);
        for (int i = 1; i <= 5; i++)
        {
            PlayerPrefs.SetInt("PlayerScore" + i.ToString(), playerScores[i - 1]);
        }
    }
    public void UIBack()
    {
        if (howToPlay1.activeSelf)
        {
            HowToPlayBack1();
        }
        // This else pairs only with the page-two check, so the ranking panel is closed whenever
        // page two is not active.
        if (howToPlay2.activeSelf)
        {
            HowToPlayBack2();
        }
        else if (ranking.activeSelf)
        {
            RankingBack();
        }
    }
}
