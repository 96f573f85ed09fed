using UnityEngine;

public class BackGroundCol : MonoBehaviour
{
    /// <summary>
    /// ItemMoving reads this too, so items rise at the background's pace.
    /// </summary>
    public static float speed = 1.8f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // 3秒カウントダウン中は動かない
        if(!CountDownTimer.isCounting){
            this.transform.position = new Vector2(this.transform.position.x, this.transform.position.y + speed * Time.deltaTime);
            // Past 8.64 it jumps back to -17.53, so the background scrolls upward without end.
            if(this.transform.position.y >= 8.64f){
                this.transform.position = new Vector2(this.transform.position.x, -17.53f);
            }
        }
    }
}
