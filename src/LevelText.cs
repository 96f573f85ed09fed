using UnityEngine;
using UnityEngine.UI;


public class LevelText : MonoBehaviour
{
    public static int level;
    private Text text;

    // Start is called before the first frame update
    void Start()
    {
        // Reset on every start, since the static value outlives scene reloads.
        level = 1;
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        text.text = "Level: " + level.ToString();
    }

    public static void LevelUp(){
        level++;
    }
}
