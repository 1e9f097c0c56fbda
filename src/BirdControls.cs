/*
 * Moves the player vertically with the Up and Down buttons, using acceleration and a speed cap,
 * and keeps it between lowerBounds and upperBounds. Touching an Obstacle-tagged trigger plays a
 * sound, pauses the shared Controller and locks the controls. After hitDuration the player starts
 * to fall, and dropping below lowerBounds while falling restarts the level. The control speed is a
 * per-frame step that is not scaled by deltaTime, but the fall is.
 */
using UnityEngine;

public class BirdControls : MonoBehaviour {

    /// <summary>
    /// Units added to y each frame; positive moves up.
    /// </summary>
    private float moveSpeed;
    public float maxSpeed;
    public float acceleration;
    public float decceleration;
    public float upperBounds;
    public float lowerBounds;
    public float fallSpeed;
    public float hitDuration;
    private Vector3 tempPosition;
    private Animator anim;
    private BoxCollider2D hitBox;

    private AudioSource hitSFX;
    /// <summary>
    /// This flag belongs to the player and is not read from the Controller, so pausing the
    /// Controller after a hit does not stop this Update.
    /// </summary>
    public bool paused;

    private Controller ctrl;

    private bool hit;
    private bool falling;

	// Use this for initialization
	void Start () {
        moveSpeed = 0;
        hit = false;
        anim = GetComponent<Animator>();
        hitBox = GetComponent<BoxCollider2D>();
        ctrl = GameObject.Find("GameController").GetComponent<Controller>();
        hitSFX = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        if (!paused)
        {
            if (Input.GetButton("Up"))
            {
                if(moveSpeed < maxSpeed)
                {
                    // When reversing direction, the speed gets decceleration as well as
                    // acceleration, which makes turning around faster: -0.1 with decceleration
                    // 0.05 and acceleration 0.02 becomes -0.03.
                    if (moveSpeed < 0)
                    {
                        moveSpeed += decceleration;
                    }

                    moveSpeed += acceleration;

                    if(moveSpeed > maxSpeed)
                    {
                        moveSpeed = maxSpeed;
                    }
                }
            }
            else if (Input.GetButton("Down"))
            {
                if(moveSpeed > -maxSpeed)
                {
                    if (moveSpeed > 0)
                    {
                        moveSpeed -= decceleration;
                    }

                    moveSpeed -= acceleration;

                    if (moveSpeed < -maxSpeed)
                    {
                        moveSpeed = -maxSpeed;
                    }

                }
            }
            else
            {
                // With no button held, speed moves one decceleration step toward zero, and the
                // checks below snap any leftover smaller than one step to zero: 0.07 with step
                // 0.05 becomes 0.02, then 0.
                if (moveSpeed > 0)
                    moveSpeed -= decceleration;
                else if (moveSpeed < 0)
                    moveSpeed += decceleration;

                if (moveSpeed > 0 && moveSpeed < decceleration)
                    moveSpeed = 0;
                if (moveSpeed < 0 && moveSpeed > -decceleration)
                    moveSpeed = 0;

            }
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }

            tempPosition = transform.position;
            tempPosition.y += moveSpeed;
            if(tempPosition.y > upperBounds)
            {
                    tempPosition.y = upperBounds;
            }
            else if (tempPosition.y < lowerBounds)
            {
                // Below the lower bound the level restarts only while falling; otherwise the
                // position is simply clamped.
                if (falling)
                {
                    ctrl.RestartLevel();
                }
                tempPosition.y = lowerBounds;
            }

            transform.position = tempPosition;

            IfDead();
        }
    }

    void DebugActions()
    {
        paused = false;
    }

    void IfDead()
    {
        if(hit)
        {

            // hitDuration counts down only after a hit, and once it is used up the fall setup
            // repeats on every later frame.
            if(hitDuration <= 0)
            {
                anim.SetBool("isFalling", true);
                falling = true;
                hitBox.isTrigger = true;
            }

            hitDuration -= Time.deltaTime;
        }

        // Falling moves by fallSpeed per second, so the next Update finds y below lowerBounds and
        // restarts the level.
        if (falling)
        {
            tempPosition = transform.position;
            tempPosition.y -= fallSpeed * Time.deltaTime;
            transform.position = tempPosition;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Obstacle")
        {
            hitSFX.Play();
            if (ctrl != null)
            {
                // Pausing the Controller freezes the scripts that read getPause, such as the city,
                // street, sky and obstacle movers.
                ctrl.setPause(true);
            }
            moveSpeed = 0;
            // With maxSpeed at 0, neither button branch passes its check from a speed of 0, so the
            // controls stop working.
            maxSpeed = 0;
            anim.SetBool("isHit", true);
            hit = true;

        }
    }
}
