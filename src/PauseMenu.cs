/*
 * Toggles an in-game pause menu from the Pause and PauseBack input actions. PauseControl acts only
 * while the player is alive and no screen fade is running, then calls Pause or Resume. Each of
 * these toggles the music pause, shows or hides pauseMenuUI, sets Time.timeScale and sets the
 * static isGamePaused that other scripts read. Pause saves InitButton's current selection and
 * Resume restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {

	public static bool isGamePaused;
	public GameObject pauseMenuUI;
    private PlayerInputAcitons controls;
    private void Awake()
    {
        controls = new PlayerInputAcitons();
        controls.GamePlay.Pause.started += (ctx) =>
        {
            PauseControl();
        };
        controls.GamePlay.PauseBack.started += (ctx) =>
        {
            UIBack();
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
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
    }

	void PauseControl()
    {
        if (PlayerHealth.isAlive && !ScreenFader.isFading)
        {
            if (isGamePaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }
    public void UIBack() //use esc from back 
    {
        // Back resumes only when the menu is open, so pressing it during play never pauses the
        // game.
        if (pauseMenuUI.activeSelf)
        {
            Resume();
        }
    }

    void Resume()
	{
        SoundManager2.ToggleMusicPause();
        pauseMenuUI.SetActive (false);
        Time.timeScale = 1f;
        isGamePaused = false;
        InitButton.instance.SetSelect(); //back to SelectButton
    }

	void Pause()
	{
        SoundManager2.ToggleMusicPause();
		pauseMenuUI.SetActive(true);
		// A time scale of 0 stops deltaTime-driven movement and WaitForSeconds timers until Resume
		// sets it back to 1.
		Time.timeScale = 0f;
		isGamePaused = true;
        InitButton.instance.SaveSelect();//pause before save select
    }


	public void QuitGame() 
	{
		Application.Quit ();
	}
}
