/*
 * Starts the platform's Collapse animation when the player collides with it. Two helpers turn off
 * its box collider and destroy the object.
 */
using UnityEngine;

public class TrapPlatform : MonoBehaviour
{
    Animator at;
    BoxCollider2D bc;

    void Start()
    {
        at = GetComponent<Animator>();
        bc = GetComponent<BoxCollider2D>();
        
       
    }

    private void Update()
    {
       
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            at.SetTrigger("Collapse");
        }
    }

    void DisableBoxCollider2D()
    {
        // With the collider off, the player drops through while the object stays visible.
        bc.enabled = false;
    
    }

    void DestoryTrapPlatform()
    {
        Destroy(this.gameObject);
    }


}
