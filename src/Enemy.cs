using UnityEngine;

public class Enemy : MonoBehaviour
{
    // プレイヤーが当たったときに減少するHP
    public int damage;
    // Start is called before the first frame update
    public void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        
    }

    /// <summary>
    /// Damage applies once per trigger entry, not every frame of contact.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other){
        if(other.gameObject.CompareTag("Player")){
            // 敵の左右の当たり判定(isTriggerがfalse)が反応しないように、プレイヤーの上下の当たり判定(isTriggerがtrue)とだけ反応するようにする
            if(other.GetType().ToString() == "UnityEngine.CapsuleCollider2D"){
                // Requires a PlayerHealth on the collider's object.
                other.GetComponent<PlayerHealth>().DamagePlayer(damage);
            }
        }
    }

}
