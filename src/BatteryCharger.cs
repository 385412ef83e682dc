using UnityEngine;

public class BatteryCharger : MonoBehaviour
{
    [Header("Recharge Settings")]
    public float rechargeAmount = 25f; // Amount to recharge per second
    public string playerTag = "Player"; // Tag to identify the player
    private float timer; // Timer to track time in the charger

    public float timerDuration = 30f;  // Duration

    private bool isPlayerInRange; // Track if the player is inside the trigger
    private void OnTriggerStay2D(Collider2D other)
    {
        // If the player is in the trigger area
        if (other.CompareTag(playerTag))
        {
            isPlayerInRange = true;
            // Get the PlayerManager component and recharge the battery
            PlayerManager player = other.GetComponentInChildren<PlayerManager>();
            if (player != null)
            {
                player.RechargeBattery(rechargeAmount);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag(playerTag))
        {
            isPlayerInRange = false;
            timer = 0;  // Reset timer when the player exits
        }
    }

    private void Update()
    {
        if (isPlayerInRange)
        {
            timer += Time.deltaTime; // Increment the timer
            if (timer >= timerDuration)
            {
                // Stop the timer when the duration is reached
                GameManager.instance.getEnding(3);
                timer = 0;  // Reset timer after completion
            }
        }
    }
}
