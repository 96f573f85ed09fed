using UnityEngine;

public class ScoreTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    //Player Collider cannot interact with ScoreTrigger
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && other.GetType().ToString() == "UnityEngine.BoxCollider2D")
        {
            GameObject.Find("ScoreText").GetComponent<ScoreText>().ScoreUp();
            Destroy(this.gameObject);
        }
    }
}
