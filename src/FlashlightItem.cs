using UnityEngine;
using UnityEngine.Rendering.Universal;

public class FlashlightItem : MonoBehaviour
{
    public PlayerManager playerManager;

    private Transform player;

    void Start()
    {
        Light2D light = GetComponentInChildren<Light2D>();
        light.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !playerManager.GetComponent<PlayerManager>().isEquipped) // Make sure the object colliding has the "Player" tag
        {
            playerManager.GetComponent<PlayerManager>().isEquipped = true;
            // Get the player's position
            player = collision.transform;

                        // Set the flashlight as a child of the player
            transform.SetParent(player);

            // Adjust the flashlight's position relative to the player
            transform.localPosition = new Vector3(-1.8f, 1.6f, 0f);

            // Rotate the flashlight to match the player's rotation
            transform.rotation = player.rotation;

            Light2D light = GetComponentInChildren<Light2D>();
            light.enabled = true;

            playerManager.enableFlashlightUI();
        }
    }

}
