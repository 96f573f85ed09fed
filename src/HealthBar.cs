using UnityEngine;
using UnityEngine.UI;


public class HealthBar : MonoBehaviour
{
    private Image healthBar;
    public static int healthCurrent;
    public static int healthMax;
    public Text healthText;

    // Start is called before the first frame update
    void Start()
    {
        healthBar = GetComponent<Image>();
        // Max is read at start from the object named Player.
        healthMax = GameObject.Find("Player").GetComponent<PlayerHealth>().health;
        healthCurrent = healthMax;
    }

    // Update is called once per frame
    void Update()
    {
        // The float cast avoids integer division: 3 of 10 fills 0.3, not 0.
        healthBar.fillAmount = (float)healthCurrent / healthMax;
        healthText.text = healthCurrent.ToString() + "/" + healthMax.ToString();
    }
}
