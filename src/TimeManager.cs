/*
 * Counts scaled frame time from Start and passes ending 0 to the GameManager once timerDuration
 * seconds have elapsed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimeManager : MonoBehaviour
{
    public float timerDuration = 60f;  // Duration

    private void Start()
    {
        StartCoroutine(StartTimer());
    }

    private IEnumerator StartTimer()
    {
        float elapsedTime = 0f;

        while (elapsedTime < timerDuration)
        {
            // Uses scaled delta time, so the count stops while the time scale is zero, for example
            // when paused.
            elapsedTime += Time.deltaTime;
            yield return null;  // Wait for the next frame
        }

        LoadEndingScene();
    }

    private void LoadEndingScene()
    {
        GameManager.instance.getEnding(0);
    }
}
