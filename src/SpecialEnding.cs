/*
 * Passes ending 2 to the GameManager when the Player enters this trigger.
 */
using UnityEngine;

public class SpecialEnding : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            GameManager.instance.getEnding(2);
        }
        
    }
}
