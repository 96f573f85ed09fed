using UnityEngine;

public class Bat : Enemy
{
    // コウモリの移動速度
    public float speed;

    /// <summary>
    /// Compared with squared distance, so a chase range of 3 units needs 9.
    /// </summary>
    public float radius;
    private Transform playerTransform;
    // Start is called before the first frame update
    void Start()
    {
        // Enemy Startも呼び出し
        base.Start();
        // プレイヤーのtransform情報を入れる
        if(PlayerHealth.isAlive){
            // Looked up only if the player is alive; while this stays null the bat never chases.
            playerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Enemy Updateも呼び出し
        base.Update();

        // プレイヤーが殺されるとUnassignedになる
        if(playerTransform!=null){
            // プレイヤーと自分(コウモリ)の距離
            float distance = (transform.position - playerTransform.position).sqrMagnitude;

            // プレイヤーが近くに来たら接近
            if(distance < radius){
                transform.position = Vector2.MoveTowards(transform.position, playerTransform.position, speed * Time.deltaTime);
            }
        }

    }
}
