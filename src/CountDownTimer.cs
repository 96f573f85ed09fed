/*
 * Counts down 3, 2, 1 and then shows "Go!" in a UI text, each for one second, and then hides the
 * text. The static isCounting flag is set true in Start and false only after "Go!", so other
 * scripts can hold still until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CountDownTimer : MonoBehaviour
{
    public Text countdownText;
    public static bool isCounting;

    void Start()
    {
        isCounting = true;
        StartCoroutine(StartCountdown());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator StartCountdown(){
        for(float currentTime = 3f;currentTime > 0;currentTime -= 1f){
            countdownText.text = Mathf.Ceil(currentTime).ToString();
            yield return new WaitForSeconds(1f);
        }
        countdownText.text = "Go!";
        yield return new WaitForSeconds (1f);
        countdownText.gameObject.SetActive(false);
        isCounting = false;
    }
}
