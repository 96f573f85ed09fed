using UnityEngine;


public class ItemMoving : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(!CountDownTimer.isCounting){
            // Shares BackGroundCol.speed.
            transform.position = new Vector2(transform.position.x, transform.position.y + BackGroundCol.speed * Time.deltaTime);
            // Destroyed past y 7 so risen items don't pile up.
            if(transform.position.y >= 7f){
                Destroy(this.gameObject);
            }
        }
    }
}
