/*
 * Reads the stored ending choice at Start, sets the matching ending flag on the shared GameManager
 * instance, and shows that ending's sprite and message.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EndingSceneManager : MonoBehaviour
{
    public Image endingImage;
    public TextMeshProUGUI endingText;
    public Sprite[] endingImages;
    public string[] endingMessages;

    void Start()
    {
        // GetInt returns 0 when the key is missing, so an unset choice shows ending 0.
        int endingChoice = PlayerPrefs.GetInt("endingChoice");

        // Each branch uses the same index into both arrays, so endingImages and endingMessages
        // each need at least choice plus one entries; for example, choice 3 needs four of each. A
        // value outside 0 to 5 changes nothing.
        if (endingChoice == 0)
        {
            GameManager.instance.ending0 = true;
            endingImage.sprite = endingImages[0];
            endingText.text = endingMessages[0];

        }else if (endingChoice == 1)
        {
            GameManager.instance.ending1 = true;
            endingImage.sprite = endingImages[1];
            endingText.text = endingMessages[1];

        }else if (endingChoice == 2)
        {
            GameManager.instance.ending2 = true;
            endingImage.sprite = endingImages[2];
            endingText.text = endingMessages[2];

        }else if (endingChoice == 3)
        {
            GameManager.instance.ending3 = true;
            endingImage.sprite = endingImages[3];
            endingText.text = endingMessages[3];

        }else if (endingChoice == 4)
        {
            GameManager.instance.ending4 = true;
            endingImage.sprite = endingImages[4];
            endingText.text = endingMessages[4];

        }else if (endingChoice == 5)
        {
            GameManager.instance.ending5 = true;
            endingImage.sprite = endingImages[5];
            endingText.text = endingMessages[5];

        }

        

    }
}
