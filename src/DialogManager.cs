/*
 * Shows a dialog panel while an object tagged Player is inside this trigger and hides it on exit;
 * the text is set once at Start.
 */
using UnityEngine;
using TMPro;

public class DialogManager : MonoBehaviour
{
    [Header("Dialog properties")]
    public GameObject dialogPanel;
    public TextMeshProUGUI dialogText;
    public string dialogString;

    private void Start()
    {
        // The text is assigned only here, so later changes to dialogString are not shown.
        dialogText.text = dialogString;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // If the player is in the trigger area
        if (other.CompareTag("Player"))
        {
            ShowDialog();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            HideDialog();
        }
    }

    public void ShowDialog()
    {
        dialogPanel.SetActive(true);
    }

    public void HideDialog()
    {
        dialogPanel.SetActive(false);
    }
}
