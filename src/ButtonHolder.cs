/*
 * Public button handlers that forward level and menu loading to the shared GameManager instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonHolder : MonoBehaviour
{
    // Função para carregar o próximo nível
    public void OnButtonClickLoadNextLevel()
    {
        GameManager.instance.LoadNextLevel();
    }

    public void OnButtonClickLoadMenu()
    {
        GameManager.instance.LoadMenu();
    }
}
