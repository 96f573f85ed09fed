/*
 * Damages the player by the inspector-set amount when a player-tagged collider enters the spike's
 * trigger.
 */
using UnityEngine;

public class Spike : MonoBehaviour
{
    public int damage;
    private void Start()
    {
    }
    private void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Only the player's capsule collider counts, so the player's other colliders deal no
            // extra hit.
            if (other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
            {
                other.GetComponent<PlayerHealth>().DamagePlayer(damage);

            }

        }
    }
}
