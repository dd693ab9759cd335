using UnityEngine;
using System.Collections;

public class PlayerBehaviour : MonoBehaviour {

    public Transform particles;
    public static int deathCounter = 0;
    
    public bool onGround;

    // Move Speed
    private float speed = 55.5f;

    // Max Speed
    private float maxSpeed = 2.8f;

    // Jump Height
    private float jumpForce = 330;

    // Prevent controls
    private bool disableControls = true;

    // Level Boundaries
    private float leftBound = -6;
    private float rightBound;

    // Fall
    private float yPrevious;

    // Raycast length
    private float xRay = 0.7f;
    private float yRay = 0.9f;

    private bool shouldJump;
    private bool collideWall;

    // LayerMask
    public LayerMask interactiveLayer;
    public LayerMask nioLayer;

    // Animator
    private Animator anim;

    // Use this for initialization
    void Start()
    {
        // Right limit is levelLength minus 11, the same kind of fixed margin as the -6 left limit.
        this.rightBound = GameController._instance.levelLength - 11;
        
        anim = this.GetComponent<Animator>();

        // Local copy is refreshed every Update from GameController, which is the flag that pause
        // and death actually set.
        disableControls = GameController._instance.disableControls;
    }

    // FIXED Update
    private void FixedUpdate()
    {
        // Forces go in FixedUpdate; jump input stays in Update because GetButtonDown holds only
        // for the frame it was pressed.
        if (!this.disableControls)
        {
            this.Movement();
        }        
    }

    // Update is called once per frame
    void Update()
    {
        disableControls = GameController._instance.disableControls;
        this.CheckGrounded();
        this.CheckWalls();

        if (!this.disableControls)
        {
            this.Jumping();
        }


    }

    // Player Movement Controls
    private void Movement()
    {
        // Horizontal Movement A = -1, NONE = 0, D = 1 
        float directionX = Input.GetAxis("Horizontal");

        // If moving in the walls when not on ground will prevent player from moving beyond element
        if (this.collideWall && !this.onGround)
        {
            directionX = 0;
        }

        // Prevent movement away from boundaries
        if ((directionX < 0 && this.transform.position.x <= this.leftBound) || (directionX > 0 && this.transform.position.x >= this.rightBound))
        {
            directionX = 0;
        }

        // Max Movement Speed
        if (directionX != 0)
        {
            // Adds force only below maxSpeed in the positive direction; any overshoot in either
            // direction is clamped just below.
            if (this.rigidbody2D.velocity.x < maxSpeed)
            {
                Vector3 dirForce = new Vector3(1, 0, 0);
                dirForce *= directionX * this.speed; // Keeps current vector, increasing forward speed on each frame

                // Stops player movement when it is in close proximity to the wall

                if (!Physics2D.Raycast(this.transform.position, dirForce, xRay, this.nioLayer.value))
                {
                    this.rigidbody2D.AddForce(dirForce);
                }
            }

            if (Mathf.Abs(this.rigidbody2D.velocity.x) > maxSpeed)
            {
                Vector2 newVelocity;

                // Sign returns the base number of a any integer without the multiplied value
                newVelocity.x = Mathf.Sign(this.rigidbody2D.velocity.x) * maxSpeed;
                // Preserves positional y-axis movement
                newVelocity.y = this.rigidbody2D.velocity.y;
                // Sets player position to the direction the key was pressed
                this.rigidbody2D.velocity = newVelocity;
            }
        }
        else
        {
            // With no input, horizontal speed drops to 30% each physics step, a quick stop; e.g.
            // 2.8 becomes 0.84 and then 0.25.
            Vector2 stopRun = this.rigidbody2D.velocity;
            stopRun.x *= 0.3f;
            this.rigidbody2D.velocity = stopRun;
        }
    }

    // Player Jumping Physics
    private void Jumping()
    {
        shouldJump = Input.GetButtonDown("Jump");
        anim.SetBool("jumping", !this.onGround);

        if (shouldJump)
        {
            if (onGround)
            {
                // Velocity X
                Vector2 jumpMomentum;
                jumpMomentum.x = this.rigidbody2D.velocity.x;

                // Velocity Y
                jumpMomentum.y = 0;
                this.rigidbody2D.velocity = jumpMomentum;

                AudioManager._instance.PlayJumpSFX();

                // Jump Height
                this.rigidbody2D.AddForce(new Vector3(0, jumpForce));
                shouldJump = false;
            }
        }
    }

    // Wall Detection
    private void CheckWalls()
    {
        // The ray points the way the body is moving; at zero x speed Sign returns 1, so it checks
        // to the right.
        RaycastHit2D wallCast = Physics2D.Raycast(this.transform.position, Vector3.right * Mathf.Sign(this.rigidbody2D.velocity.x), this.xRay, this.nioLayer.value);
        if (wallCast)
        {
            collideWall = true;
        }
        else
        {
            collideWall = false;
        }
    }

    // Ground Detection
    private void CheckGrounded()
    {
        Vector3 downDir = this.transform.TransformDirection(Vector3.down);
        Vector3 playerPos = this.transform.position;

        // If the ray fired from the player to the bottom collides with an object, then set ground
        // state to true to enable jumping
        if (!this.onGround)
        {
            // A down ray on either layer makes the player grounded; the angled rays below count a
            // slope or corner edge.
            if (Physics2D.Raycast(playerPos, downDir, this.yRay, this.nioLayer.value) || Physics2D.Raycast(playerPos, downDir, this.yRay, this.interactiveLayer.value))
            {
                onGround = true;
            }

            // Prevents the player from becoming stuck on walls
            else if (Physics2D.Raycast(playerPos, new Vector2(-0.65f, -1), 0.8f, this.interactiveLayer.value) || Physics2D.Raycast(playerPos, new Vector2(-0.65f, -1), 0.8f, this.nioLayer.value) || Physics2D.Raycast(playerPos, new Vector2(0.65f, -1), 0.8f, this.interactiveLayer.value) || Physics2D.Raycast(playerPos, new Vector2(0.65f, -1), 0.8f, this.nioLayer.value))
            {
                onGround = true;
            }
        }
        else
        {
            // Detect Fall
            if (Mathf.Floor(this.transform.position.y) != yPrevious)
            {
                onGround = false;
            }
        }

        // Written every frame so the fall test compares against the previous frame only.
        this.yPrevious = Mathf.Floor(this.transform.position.y);

    }

    // Player State
    public void ResetPlayer()
    {
        anim.SetBool("dead", true);
        // Controls are turned off here but not turned back on in this class; EnableControls only
        // clears the death animation and refocuses the camera.
        GameController._instance.disableControls = true;
        AudioManager._instance.PlayDeathSFX();
        deathCounter++;

        GameObject deathParticle = (Instantiate(particles, this.transform.position, Quaternion.identity) as Transform).gameObject;
        Destroy(deathParticle, 1);

        // Teleports to the last checkpoint before the 1 s delay, so the camera re-targets the new
        // position.
        this.transform.position = GameController._instance.restartPoint;
        StartCoroutine("EnableControls");
        
    }

    private IEnumerator EnableControls()
    {
        yield return new WaitForSeconds(1);
        anim.SetBool("dead", false);
        CameraBehaviour._instance.FindPlayer();
    }

}
