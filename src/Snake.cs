/*
 * Patrols an enemy between movePos[0] and movePos[1], on top of Enemy's own Start and Update. When
 * it reaches a point, it waits waitTime seconds, then mirrors its facing, swaps targets and
 * refills the wait from waitCD.
 */
using UnityEngine;

public class Snake : Enemy
{
    public float speed;
    public float waitTime;

    public Transform[] movePos;

    /// <summary>
    /// i starts at 0, so the first trip heads to movePos[0] while movingRight is true.
    /// </summary>
    private int i;
    private bool movingRight = true;
    private float waitCD;

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        waitCD = waitTime;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

        transform.position = Vector2.MoveTowards(transform.position, movePos[i].position, speed * Time.deltaTime);

        if (Vector2.Distance(transform.position, movePos[i].position) < 0.1f)
        {
            if (waitTime > 0)
            {
                waitTime -= Time.deltaTime;
            }
            else
            {
                if (movingRight)
                {
                    // Facing toggles on its own flag rather than from the target's position, so it
                    // stays in step only because both flip together here.
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    movingRight = false;
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                    movingRight = true;
                }

                if (i == 0)
                    i = 1;
                else
                    i = 0;

                waitTime = waitCD;
            }
        }
    }
}
