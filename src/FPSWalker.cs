using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class FPSWalker : MonoBehaviour
{
    public float walkSpeed = 6;
    public bool crouch = false;
    // How fast the controller can run
    public float runSpeed = 10;
    public bool Run = true;
    // Limit the speed when moving diagonally
    public bool limitDiagonalSpeed = true;
    // Toggle run/walk with shift
    public bool toggleRun = false;
    // How high do we jump when pressing jump and letting go immediately
    public float jumpSpeed = 6;
    // The gravity for the character
    public float gravity = 20;

    public float fallingDamageThreshold = 10;

    // Should the character slide down slopes steeper than the slope limit?
    public bool slideWhenOverSlopeLimit = false;

    // Should the character be sliding down if standing on a specific tagged layer
    public bool slideOnTaggedObjects = false;

    // The speed at which the character should slide
    public float slideSpeed = 12;

    // Can the character control its direction while in the air?
    public bool airControl = false;

    public float antiBumpFactor = .75f;
    public int antiBunnyHopFactor = 1;

    // Internal movement directoin for the CharacterController
    private Vector3 moveDirection = Vector3.zero;
    // Set to true when the character is touching the ground
    public bool grounded = false;

    // The character controller used to move the character around
    private CharacterController controller;

    // The transform of the character
    private Transform myTransform;

    // The speed at which to move the character
    private float speed;

    // The hit point when checking
    private RaycastHit hit;

    // The start level used to determine if the character took fall damage
    public float fallStartLevel = 0.0f;

    private bool falling;

    // The limit on the slope used to determie the ability to slide or not to slide
    private float slideLimit;

    // The raycast distance used to determine if character is touching the ground
    private float rayDistance;

    // The start point used to determine contact
    private Vector3 contactPoint;

    public bool playerControl = false;

    // Whether Jump was held at the last grounded physics step, so a press is not lost on a frame that runs no physics step
    private bool jumpHeld;

    public IEnumerator Start()
    {
        jumpSpeed = 6 + PlayerLevels.jumpLevel / 20;
        fallingDamageThreshold = 5 + PlayerLevels.jumpLevel / 20;
        controller = GetComponent<CharacterController>();
        myTransform = transform;
        speed = walkSpeed;
        rayDistance = controller.height * .5f + controller.radius;
        slideLimit = controller.slopeLimit - .1f;
        yield return null;
        JumpLevelUp();
        RunLevelUp();
    }

    public void FixedUpdate()
    {
        bool yc = true;
        if (!Inventory.InventoryOn)
        {
            float moveDirectionX = 0.0f;
            float moveDirectionZ = 0.0f;

            moveDirectionX = Input.GetAxis("Horizontal");
            moveDirectionZ = Input.GetAxis("Vertical");

            float fac = 1.0f;
            if (moveDirectionX != 0 && moveDirectionZ != 0 && limitDiagonalSpeed)
                fac = 0.7071f; // 1 / sqrt(2)

            if (grounded)
            {
                bool sliding = false;

                // See if surface immediately below should be slid down. We use this normally rather than a ControllerColliderHit point,
                // because that interferes with step climbing amongst other annoyances
                if (Physics.Raycast(myTransform.position, -Vector3.up, out hit, rayDistance))
                {
                    if (Vector3.Angle(hit.normal, Vector3.up) > slideLimit)
                        sliding = true;
                }
                // However, just raycasting straight down from the center can fail when on steep slopes
                // So if the above raycast didn't catch anything, raycast down from the stored ControllerColliderHit point instead
                else
                {
                    Physics.Raycast(contactPoint + Vector3.up, -Vector3.up, out hit);

                    if (Vector3.Angle(hit.normal, Vector3.up) > slideLimit)
                        sliding = true;
                }

                if (crouch)
                    moveDirection *= speed / 3;
                else
                    moveDirection *= speed;

                // Falling damage. Did we hit the ground harder than the threshold?
                if (falling)
                {
                    falling = false;
                    if (myTransform.position.y < fallStartLevel - fallingDamageThreshold && !UnderWater.underWater && !Loading.loadingOn)
                        FallingDamageAlert(fallStartLevel - myTransform.position.y);
                }

                if (!toggleRun)
                    speed = (Input.GetButton("Run") && Run == yc) ? runSpeed : walkSpeed;

                // It is also possible to design surfaces you can't walk on by design.
                // In that case make slide down automatically.
                if ((sliding && slideWhenOverSlopeLimit) || (slideOnTaggedObjects && hit.collider.tag == "Slide"))
                {
                    Vector3 hitNormal = hit.normal;
                    moveDirection = new Vector3(hitNormal.x, -hitNormal.y, hitNormal.z);
                    Vector3.OrthoNormalize(ref hitNormal, ref moveDirection);
                    moveDirection *= slideSpeed;
                    playerControl = false;
                }
                else
                {
                    moveDirection = new Vector3(moveDirectionX * fac, -antiBumpFactor, moveDirectionZ * fac);
                    moveDirection = myTransform.TransformDirection(moveDirection) * (crouch ? speed / 3 : speed);
                    if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
                        PlayerLevels.runProgress += Time.deltaTime;
                    playerControl = true;
                }

                // Jump!
                if (Input.GetButton("Jump") && !jumpHeld)
                {
                    moveDirection.y = jumpSpeed;
                    PlayerLevels levels = GetComponent<PlayerLevels>();
                    levels.Jump();
                }
                jumpHeld = Input.GetButton("Jump");
            }
            else
            {
                // If we stepped over a cliff or something, set the height at which we started falling
                if (!falling)
                {
                    falling = true;
                    fallStartLevel = myTransform.position.y;
                }

                if (Application.loadedLevelName == "Main")
                    if (!(transform.position.y >= 0))
                    {
                        float h = Terrain.activeTerrain.SampleHeight(transform.position) + 12;
                        Vector3 position = transform.position;
                        position.y = h;
                        transform.position = position;
                    }

                // Apply air control
                if (airControl)
                {
                    moveDirection.x = moveDirectionX * speed * fac;
                    moveDirection.z = moveDirectionZ * speed * fac;
                    moveDirection = myTransform.TransformDirection(moveDirection);
                }
            }

            // Apply gravity
            moveDirection.y -= gravity * Time.deltaTime;

            // Move the controller, and set grounded true or false depending on whether we're standing on something
            grounded = (controller.Move(moveDirection * Time.deltaTime) & CollisionFlags.CollidedBelow) != 0;
        }
    }

    public void Update()
    {
        bool yc = true;
        // If the run button is held down and we're walking, then enable run
        if (toggleRun && grounded && Input.GetButtonDown("Run") && Run == yc)
        {
            // Toggle speed for walking and running
            speed = (speed == walkSpeed ? runSpeed : walkSpeed);
        }

        if (Input.GetButtonDown("Crouch") && !crouch && !Pausee.PauseOn)
        {
            GetComponent<CharacterController>().height = 1.3f;
            crouch = true;
        }
        if (Input.GetButtonUp("Crouch") && crouch && !Pausee.PauseOn)
        {
            transform.Translate(0.0f, 0.4f, 0.0f);
            GetComponent<CharacterController>().height = 1.8f;
            crouch = false;
        }
    }

    // Store point that we're in contact with for use in FixedUpdate if needed
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        contactPoint = hit.point;
    }

    // Inform other scripts like the camera or the weapons that we've hit the ground at high speed
    public void FallingDamageAlert(float fallDistance)
    {
        float fallDamage = (fallDistance * 3 - fallingDamageThreshold * 3);
        PlayerHealth health = GetComponent<PlayerHealth>();
        health.RemoveHealth((int)fallDamage);
        Debug.Log(fallDistance - fallingDamageThreshold);
    }

    //Levels functions.
    public void JumpLevelUp()
    {
        jumpSpeed = 6 + PlayerLevels.jumpLevel / 20;
        fallingDamageThreshold = 5 + PlayerLevels.jumpLevel / 20;
    }

    public void RunLevelUp()
    {
        walkSpeed = 4 + PlayerLevels.runLevel / 25;
        runSpeed = walkSpeed * 1.5f;
        GetComponent<WalkSound>().StartCoroutine("WalkSpeed");
    }
}
