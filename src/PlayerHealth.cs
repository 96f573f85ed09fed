/*
 * Tracks the player's health, damage feedback and death. Update deals 100 damage when the player
 * drifts past set distances above or below the camera. DamagePlayer clamps health at zero, pushes
 * it to the health bar statics, starts a blink coroutine, and turns off the capsule collider until
 * ShowPlayerHitBox turns it back on after hitBoxCdTime, unless health is zero by then. At zero,
 * GameOver clears isAlive, plays the death animation, shows the final score, records it with the
 * MainMenu on the Canvas and destroys the player after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public GameObject gameOverUI;
    public Text endScoreText;

    public int health;
    public int numBlinks;
    public float seconds;
    public float hitBoxCdTime;

    public static bool isAlive;

    private int endScore;
    private Renderer re;
    private Animator at;
    private Rigidbody2D rb;
    private CapsuleCollider2D cc;

    // Start is called before the first frame update
    void Start()
    {
        re = GetComponent<Renderer>();
        at = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        cc = GetComponent<CapsuleCollider2D>();

        isAlive = true;
    }

    // Update is called once per frame
    void Update()
    {
        //if Player fell into screen
        if (this.transform.position.y - GameObject.Find("Main Camera").transform.position.y >= 5.45f ||
            GameObject.Find("Main Camera").transform.position.y - this.transform.position.y >= 6.36f)
        {
            // The health check stops later frames from calling GameOver again before the object is
            // destroyed.
            if (health > 0)
            {
                DamagePlayer(100);
            }
        }
    }
    public void DamagePlayer(int damage)
    {
        health -= damage;

        if (health < 0)
        {
            health = 0;
        }
        HealthBar.healthCurrent = health;
        HealthReturnBar.healthReturnTime = 10f;//reset reducing healthbar time
        if (health <= 0)
        {
            GameOver();
        }
        BlinkPlayer(numBlinks, seconds);

        // The capsule stays off for hitBoxCdTime seconds, so hits during that window do not
        // register through it.
        cc.enabled = false;
        StartCoroutine(ShowPlayerHitBox());


    }
    private void GameOver()
    {
        isAlive = false;
        at.SetTrigger("Death");
        rb.velocity = Vector2.zero;
        Destroy(this.gameObject, 1f);

        endScore = ScoreText.score;
        endScoreText.text = "Score:" + endScore.ToString();
        gameOverUI.SetActive(true);

        InitButton.instance.GameOverSet();//gamover select Restart

        GameObject.Find("Canvas").GetComponent<MainMenu>().AddScore(endScore);

        SoundManager2.PlayGameOverClip();
    }

    private IEnumerator ShowPlayerHitBox()
    {
        yield return new WaitForSeconds(hitBoxCdTime);
        if (health > 0)
        {
            cc.enabled = true;
        }
    }

    private void BlinkPlayer(int numBlinks, float seconds)
    {
        StartCoroutine(DoBlinks(numBlinks, seconds));
    }

    private IEnumerator DoBlinks(int numBlinks, float seconds)
    {
        // Each blink is one off toggle and one on toggle: numBlinks 3 with seconds 0.1 gives six
        // toggles over 0.6 s, and the renderer is forced back on at the end.
        for (int i = 0; i < numBlinks * 2; i++)
        {
            re.enabled = !re.enabled;
            yield return new WaitForSeconds(seconds);
        }
        re.enabled = true;
    }

    public void PlusHealth()
    {
        // Health rises by one here, with no upper limit.
        health = health + 1;
        HealthBar.healthCurrent = health;
    }
}
