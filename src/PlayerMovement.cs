using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [Header("Player Movement Settings")]
    public float speed = 5f;             // Player movement speed
    public float rotationSpeed = 180f;   // Player rotation speed

    [Header("References")]
    public Animator animator;            // Reference to Animator

    private Rigidbody2D rb;              // Rigidbody2D component
    private Vector2 movementInput;       // Input for movement (WASD)

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        
        if (!animator)
        {
            animator = GetComponent<Animator>();  // Automatically get Animator if not assigned
        }
    }

    void Update()
    {
        // Get WASD input
        float vertical = Input.GetAxis("Vertical");
        MovePlayer(vertical);

        // Get horizontal input for rotation (A and D keys)
        float horizontal = Input.GetAxis("Horizontal");
        RotatePlayer(horizontal);

        // Check if the player is pressing the left mouse button
        if (Input.GetMouseButton(0))
        {
            // Rotate the player to look at the cursor location
            RotateTowardsMouse();
        }

        // Update Animator parameters based on movement
        bool isRunning = Mathf.Abs(vertical) > 0 ;
        animator.SetBool("isRunning", isRunning);
    }

    void MovePlayer(float forwardInput)
    {
        Vector2 facingDirection = transform.up;  // Player's "up" direction
        rb.velocity = facingDirection * forwardInput * speed;
    }

    void RotatePlayer(float rotationInput)
    {
        // Rotate the player based on horizontal input
        float rotation = rotationInput * rotationSpeed * Time.deltaTime;
        transform.Rotate(0, 0, -rotation); // Rotate around the Z-axis for 2D
    }

    // Rotate the player to look at the cursor location
    void RotateTowardsMouse()
    {
        // Calculate the direction from the player to the mouse position
        Vector2 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;

        // Calculate the target angle based on the mouse position
        float targetAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, targetAngle - 90f);
    }
}
