/*
 * When the Player enters, asks the GameManager to load the next level, or to reload the same one
 * when thisLevel is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TeleportHolder : MonoBehaviour
{
    public bool thisLevel;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (!thisLevel)
            {
                GameManager.instance.LoadNextLevel();
            } else
            {
                GameManager.instance.LoadSameLevel();
            }
        }
    }
}
