/*
 * Shows a static regeneration timer as whole seconds and as a fill bar. Each Return call subtracts
 * one frame's time. Once the timer is at or below zero and the player is alive, Return grants
 * health once and refills the timer to 10 seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class HealthReturnBar : MonoBehaviour
{
    public static float healthReturnTime;
    public static float healthReturnTimeMax;
    private Image healthReturnBar;
    public Text text;

    // Start is called before the first frame update
    void Start()
    {
        healthReturnTimeMax = 10f;
        healthReturnTime = healthReturnTimeMax;
        healthReturnBar = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // The int cast truncates, so 9.7 seconds shows as 9.
        text.text = ((int)healthReturnTime).ToString();
        healthReturnBar.fillAmount = healthReturnTime/healthReturnTimeMax;
    }

    public static void Return(){
        if(healthReturnTime > 0f){
            healthReturnTime -= Time.deltaTime;
        } else if(PlayerHealth.isAlive){
            GameObject player = GameObject.Find("Player");
            player.GetComponent<PlayerHealth>().PlusHealth();
            healthReturnTime = healthReturnTimeMax;
        }
    }
}
