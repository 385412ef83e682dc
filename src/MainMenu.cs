using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MainMenu : MonoBehaviour
{
    [Header("Background Animation Properties")]
    public Image backgroundImage;
    public Sprite[] backgroundSprites;
    public float changeInterval = 2f;

    private int currentIndex = 0;
    private int direction = 1; // 1 for forward, -1 for backward

    public TextMeshProUGUI endingMessage;

    void Start()
    {
        if (backgroundSprites.Length > 0)
        {
            StartCoroutine(AnimateBackground());
        }

        string endingsDone = "It could be...";

        if (GameManager.instance.ending0)
        {
            endingsDone += " LEG DAY ";
        }

        if (GameManager.instance.ending1)
        {
            endingsDone += " BEST SELLER BOOK ";
        }

        if (GameManager.instance.ending2)
        {
            endingsDone += " SECRET ROOM OF FACES ";
        }

        if (GameManager.instance.ending3)
        {
            endingsDone += " DRIP FLASHLIGHT ";
        }

        if (GameManager.instance.ending4)
        {
            endingsDone += " SO STOOPID ";
        }
        
        if (GameManager.instance.ending5)
        {
            endingsDone += " *TO DO: add later* ";
        }

        endingMessage.text = endingsDone;  
    }

    // Coroutine to animate background sprites forward and backward with a delay
    IEnumerator AnimateBackground()
    {
        while (true)
        {
            // Set the current background sprite
            backgroundImage.sprite = backgroundSprites[currentIndex];

            // Update the index based on the current direction
            currentIndex += direction;

            // Reverse direction at the boundaries
            if (currentIndex == backgroundSprites.Length - 1 || currentIndex == 0)
            {
                direction *= -1;  // Reverse the direction
            }

            // Wait for the specified interval before changing the sprite
            yield return new WaitForSeconds(changeInterval);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
