/*
 * Moves the platform back and forth between movePos[0] and movePos[1], pausing at each end. waitCD
 * keeps the starting pause length while waitTime1 counts down; once waitTime1 drops below zero,
 * the target index flips and the countdown is refilled.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public float speed;
    public float waitTime1;

    public Transform[] movePos;

    private int i;
    private float waitCD;

    // Start is called before the first frame update
    void Start()
    {
        // The first trip heads to movePos[1]; only indexes 0 and 1 are ever used.
        i = 1;
        waitCD = waitTime1;
    }

    // Update is called once per frame
    void Update()
    {
        
        transform.position = Vector2.MoveTowards(transform.position, movePos[i].position, speed * Time.deltaTime);

        if (Vector2.Distance(transform.position, movePos[i].position) < 0.1f)
        {
            if(waitTime1 < 0)
            {
                if (i == 0)
                    i = 1;
                else
                    i = 0;
                waitTime1 = waitCD;
            }
            else
            {
                waitTime1 -= Time.deltaTime;
            }
        }
    }
}
