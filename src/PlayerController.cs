/*
 * Moves the player character with the new Input System: the Move action stores a direction vector,
 * which is cleared on cancel, and the Jump action calls Jump directly. Each frame, Update applies
 * horizontal velocity, turns the sprite toward its travel, advances the Jump, Fall, DoubleJump,
 * DoubleFall and Idle animator flags, and then refreshes isGround, so the earlier steps see the
 * ground state from the previous frame. Running and jumping are ignored while the player is dead,
 * the game is paused or the countdown runs. Touching an object tagged MovingPlatform parents the
 * player to it so the player rides along.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerController : MonoBehaviour
{
    public float runSpeed;
    public float jumpSpeed;
    /// <summary>
    /// Static, so it is shared by every instance; Start resets it to false.
    /// </summary>
    public static bool canDoubleJump;

    private Rigidbody2D rb;
    private Animator at;
    private BoxCollider2D feet; //only detect ground
    private bool isGround;

    //New Input System
    private PlayerInputAcitons controls;
    private Vector2 move;

    private void Awake()
    {
        //new Input System
        controls = new PlayerInputAcitons();
        controls.GamePlay.Move.performed += (ctx) =>
        {
            move = ctx.ReadValue<Vector2>();
        };
        controls.GamePlay.Move.canceled += (ctx) => //idle
        {
            move = Vector2.zero;
        };
        controls.GamePlay.Jump.started += (ctx) =>
        {
            Jump();
        };
    }

    private void OnEnable()
    {
        controls.GamePlay.Enable();
    }
    private void OnDisable()
    {
        controls.GamePlay.Disable();
    }

    // Start is called before the first frame update
    void Start()
    {
        canDoubleJump = false;
        rb = GetComponent<Rigidbody2D>();
        at = GetComponent<Animator>();
        feet = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Run();
        Turn();
        JumpState();
        CheckGround();
    }

    //Move
    private void Run()
    {
        if (PlayerHealth.isAlive && !PauseMenu.isGamePaused && !CountDownTimer.isCounting)
        {
            // Only x is replaced; keeping rb.velocity.y leaves gravity and jumps alone.
            rb.velocity = new Vector2(move.x * runSpeed, rb.velocity.y);
            bool isMoving = Mathf.Abs(rb.velocity.x) > 0f;
            at.SetBool("Run", isMoving);
            //avoid edge falling that idle run
            if (!isGround && !at.GetBool("Jump") && !at.GetBool("DoubleJump"))
            {
                at.SetBool("Fall", true);
                at.SetBool("Run", false);
            }
        }
    }
    //Rolation
    private void Turn()
    {
        if (Mathf.Abs(rb.velocity.x) > 0f)
        {
            // The 0.1 band means a tiny drift between 0 and 0.1 passes the outer check but leaves
            // the facing unchanged.
            if (rb.velocity.x > 0.1f)
            {
                transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            }

            if (rb.velocity.x < -0.1f)
            {
                // A 180 degree turn about Y mirrors the sprite so it faces left.
                transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            }
        }
    }

    //Jump
    private void Jump()
    {
        if (PlayerHealth.isAlive && !PauseMenu.isGamePaused && !CountDownTimer.isCounting)
        {
            if (isGround)
            {
                at.SetBool("Jump", true);
                rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
                canDoubleJump = true;
            }
            else
            {
                // canDoubleJump is set only by a grounded jump and is not cleared on landing, so
                // one extra air jump follows each grounded jump unless it is used.
                if (canDoubleJump)
                {
                    at.SetBool("DoubleJump", true);
                    at.SetBool("Fall", false);
                    rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
                    canDoubleJump = false;
                }
            }
        }
    }

    //Jump Animation
    private void JumpState()
    {
        at.SetBool("Idle", false);
        if (at.GetBool("Jump"))
        {
            // Negative vertical speed means the apex has passed, so the rising animation hands
            // over to the falling one.
            if (rb.velocity.y < 0)
            {
                at.SetBool("Jump", false);
                at.SetBool("Fall", true);
            }
        }
        else if (isGround)
        {
            at.SetBool("Fall", false);
            at.SetBool("Idle", true);
        }

        if (at.GetBool("DoubleJump"))
        {
            if (rb.velocity.y < 0)
            {
                at.SetBool("DoubleJump", false);
                at.SetBool("DoubleFall", true);
            }
        }
        else if (isGround)
        {
            at.SetBool("DoubleFall", false);
            at.SetBool("Idle", true);
        }
    }

    private void CheckGround()
    {
        // Either layer counts as ground, so jumping also works from a moving platform.
        isGround = feet.IsTouchingLayers(LayerMask.GetMask("Ground")) || feet.IsTouchingLayers(LayerMask.GetMask("MovingPlatform"));
    }
    //Parent
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("MovingPlatform"))
        {
            transform.parent = other.transform;
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("MovingPlatform"))
        {
            transform.parent = null;
        }

    }
}
