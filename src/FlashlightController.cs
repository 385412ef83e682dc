using UnityEngine;

public class FlashlightController : MonoBehaviour
{
    public float rotationSpeed = 180f;
    public PlayerManager playerManager;

    private Transform player;

    void Start()
    {
        // Find the player by its parent
        player = transform.parent;
    }

    void Update()
    {
        // Check if the player is pressing the left mouse button
        if (Input.GetMouseButton(0) && playerManager.GetComponent<PlayerManager>().isEquipped)
        {
            // Rotate the flashlight to look at the cursor location
            RotateFlashlightToCursor();
        }
    }

    // Rotate the flashlight to look at the cursor location
    void RotateFlashlightToCursor()
    {
        // Calculate the direction from the flashlight's position to the mouse position
        Vector2 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        direction.Normalize();

        // Calculate the target angle based on the mouse position
        float targetAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        // Calculate the desired rotation along the Z-axis
        float desiredRotation = Mathf.LerpAngle(transform.eulerAngles.z, targetAngle - 90f, rotationSpeed * Time.deltaTime);

        // Apply the rotation to the flashlight
        transform.rotation = Quaternion.Euler(0f, 0f, desiredRotation);
    }
}
