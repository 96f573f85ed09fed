/*
 * Fades the screen to black with an OnGUI overlay, loads a scene at full black, then fades back
 * in. SwitchScene starts a fade only while alpha is at zero. toblack, comebackAlpha and alpha are
 * static, so they survive the scene load and the new scene's fader carries on the fade-in.
 * isFading stays raised for the whole fade, so PauseControl ignores pause input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenFader : MonoBehaviour
{
    public Texture img;
    public float toblackspeed;
    public static bool isFading;

    private static bool toblack;//change sceneNumber
    private static bool comebackAlpha;
    private static float alpha;
    private int sceneNumber;

    // Start is called before the first frame update
    void Start()
    {
        isFading = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        // Working only on Repaint events moves alpha once per drawn frame rather than once per GUI
        // event.
        if (toblack && Event.current.type == EventType.Repaint)
        {
            isFading = true;
            alpha += toblackspeed * Time.deltaTime;

            if (alpha >= 1f)
            {
                comebackAlpha = true;
                toblack = false;


                // PauseMenu.isGamePaused is cleared after the load call, so a pause held before a
                // restart does not carry into the next scene.
                SceneManager.LoadScene(sceneNumber);//check reset sceneNumber

                PauseMenu.isGamePaused = false;//for pause before restart or return
                if (sceneNumber == 0) //restart to init and idle
                {
                    CountDownTimer.isCounting = false;
                }
            }
        }

        if (comebackAlpha && Event.current.type == EventType.Repaint)
        {
            isFading = true;
            alpha -= toblackspeed * Time.deltaTime;
            if (alpha <= 0f)
            {
                comebackAlpha = false;
                isFading = false;
            }
        }
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), img);
    }

    public void SwitchScene(int sn)
    {
        if (alpha <= 0f)
        {
            // Time scale is reset because a paused game has a deltaTime of 0, which would keep
            // alpha from rising.
            Time.timeScale = 1f;
            sceneNumber = sn;
            toblack = true;
        }
    }

}
