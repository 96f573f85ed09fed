/*
 * Rewrites the Text label on this object every frame with the current BackGroundCol.speed value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedText : MonoBehaviour
{
    private Text text;

    void Start()
    {
        text = GetComponent<Text>();
    }
    private void Update()
    {
        text.text = "Speed: " + BackGroundCol.speed.ToString();
    }

}
