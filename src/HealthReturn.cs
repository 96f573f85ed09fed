using UnityEngine;

public class HealthReturn : MonoBehaviour
{
    public GameObject healthReturnBase;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ReturnCheck();
    }

    void ReturnCheck(){
        // While health is below max, the regen bar shows and its timer counts down each frame.
        if(HealthBar.healthCurrent != HealthBar.healthMax){
            healthReturnBase.SetActive(true);
            HealthReturnBar.Return();
        } else {
            healthReturnBase.SetActive(false);
        }
    }
}
