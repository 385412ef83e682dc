/*
 * While a Player-tagged collider is inside this object's trigger, pressing Fire1 hands the object
 * to the scene's LevelManager, which clears the object's first inactive child from its altered
 * set.
 */
using UnityEngine;

public class InteractObject : MonoBehaviour
{
    private bool playerInRange = false;

    void Update()
    {
        if (playerInRange && Input.GetButtonDown("Fire1"))
        {
            // The LevelManager is looked up on each press rather than cached.
            FindObjectOfType<LevelManager>().PlayerInteraction(this.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))  // Make sure your player has this tag
        {
            playerInRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerInRange = false;
        }
    }
}
