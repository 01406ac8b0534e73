/*
 * Moves the locally owned networked player with a CharacterController, turning it to face the
 * input direction relative to the main camera's yaw. Each frame the owner applies gravity, then
 * reads the grounded flag, then moves. So gravity uses the grounded state from the previous frame,
 * while movement uses the current one. Facing and movement share state through moveDir, camY and
 * the last pressed direction.
 */
using Unity.Netcode;
using UnityEngine;
using Cinemachine;

[RequireComponent(typeof(CharacterController))]
public class PlayerScript : NetworkBehaviour
{
    [SerializeField] private CinemachineFreeLook myCamera;
    
    public float jumpHeight = 2f;
    public float gravity = -15f;
    public float walkSpeed = 6f;
    public float verticalVelocity = 0f;
    private float characterSpeed = 6f;
    private float wavingDirection = 0.5f;
    public Transform groundCheck;
    
    public LayerMask groundMask;
    public LayerMask climbLayerMask;
    
    private bool isCrouching = false;
    private Transform cam;
    
    private float speed;
    private float horizontal;
    private float vertical;
    private float walkValue;
    private float walkBlend;
    private float wavingValue;
    private bool isWaving;
    private bool isGrounded;
    private bool isClimbing;
    private CharacterController player;
    private float camY;
    private float targetangle;

    private float groundDistance = 0.2f;
    private float climgingRayLength = 1f;
    private float turnSmoothness = 0.1f;
    
    private bool canClimb;
    private float turnSmoothVelocity;
    private RaycastHit hit;
    private Vector3 moveDir;
    private bool isHit;
    private Vector3 directionNotPressed;


    // Start is called before the first frame update
    void Start()
    {
        // Only the owner raises its free-look camera priority, so Cinemachine follows this
        // client's own player.
        if (IsOwner)
        {
            myCamera.Priority = 100;
        }
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>();
        player = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Non-owners run no input or movement here.
        if (!IsOwner) return;
        JumpAndGravity();
        GroundCheck();
        Move();
    }

    private void RotateDirection(Vector3 direction, float camY)
    {
        // Atan2(x, z) gives the input's yaw from forward. For example, input (1,0,0) gives 90°,
        // and with camY 30 the target is 120°.
        targetangle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + camY;
        // SmoothDampAngle eases toward the target over roughly turnSmoothness seconds and handles
        // wrapping past 360°.
        float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetangle, ref turnSmoothVelocity, turnSmoothness);
        transform.rotation = Quaternion.Euler(0, angle, 0);
        // Movement follows the smoothed facing, not the raw input, so the player curves while
        // turning.
        moveDir = Quaternion.Euler(0, angle, 0) * Vector3.forward;
    }

    private void JumpAndGravity()
    {
        if (isClimbing == true)
            return;
        
        if (isGrounded && verticalVelocity < 0)
        {
            // Holding a small negative value instead of zero keeps pushing the controller into the
            // ground, so isGrounded stays true.
            verticalVelocity = -2f;
        }
        
        // Velocity integrates gravity each frame. For example, -2 + (-15 × 0.02) = -2.3.
        verticalVelocity += gravity * Time.deltaTime;
        
        player.Move(new Vector3(0, verticalVelocity, 0) * Time.deltaTime);
    }

    private void GroundCheck()
    {
        // CharacterController.isGrounded reflects collisions from the most recent Move, here the
        // vertical one just made.
        isGrounded = player.isGrounded;
    }

    private void Move()
    {
        if (isClimbing == true)
            return;
        
        // Input is read only on the ground. In the air the last values persist, so the player
        // keeps moving in its jump direction.
        if (isGrounded)
        {
            horizontal = Input.GetAxisRaw("Horizontal");
            vertical = Input.GetAxisRaw("Vertical");
        }
        // Normalizing stops diagonal movement being faster: (1,0,1) becomes about (0.707,0,0.707).
        Vector3 direction = new Vector3(horizontal,0,vertical).normalized;

            if (direction.magnitude > 0.1f)
            {
                walkValue = 1f;
                camY = cam.eulerAngles.y;
                RotateDirection(direction, camY);
                speed = characterSpeed;
                directionNotPressed = new Vector3(horizontal, 0, vertical).normalized;
                player.Move(moveDir.normalized * (speed * Time.deltaTime));
            }
            else
            {
                walkValue = 0f;
                // With no input the player keeps settling toward the last pressed direction using
                // the last camY, so orbiting the camera alone does not turn it.
                RotateDirection(directionNotPressed,camY);
                speed = 0;
            }

        if (walkBlend != walkValue)
        {
            // Each frame closes Time.deltaTime × 10 of the remaining gap, about 20% at 0.02 s. The
            // 0.01 and 0.99 snaps let it reach the target exactly.
            walkBlend = Mathf.Lerp(walkBlend, walkValue, Time.deltaTime * 10f);
            if (walkBlend < 0.01f)
            {
                walkBlend = 0f;
            }
            if (walkBlend > 0.99f)
            {
                walkBlend = 1f;
            }
        }
    }
}
