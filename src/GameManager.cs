using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GameManager to wake. It persists across scene loads and is reached through
    /// this field.
    /// </summary>
    public static GameManager instance;

    [Header("Transitions settings")]
    public Animator transition;
    public float transitionTime = 1f;  // Time of transitions

    public GameObject player;

    [HideInInspector]
    public int maxGuesses = 10;
    [HideInInspector]
    public int neededGuesses = 3;

    [HideInInspector]
    public bool ending0;
    [HideInInspector]
    public bool ending1;
    [HideInInspector]
    public bool ending2;
    [HideInInspector]
    public bool ending3;
    [HideInInspector]
    public bool ending4;
    [HideInInspector]
    public bool ending5;

    [HideInInspector]
    public int actualGuesses;

    [HideInInspector]
    public int actualRightGuesses;

    private void Awake()
    {
        // Ensure only one instance of GameManager exists
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Any later copy, such as one placed in a reloaded scene, destroys itself, so the
            // counters below live on one object only.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A right guess counts only in actualRightGuesses, a wrong one only in actualGuesses, so
    /// actualGuesses counts misses rather than all guesses.
    /// </summary>
    public void addGuesses(bool isRight)
    {
        if (isRight)
        {
            actualRightGuesses += 1;
        }
        else
        {
            actualGuesses += 1;
        }
    }
    
    // Function to load the next level
    public void LoadNextLevel()
    {
        // Build order defines "next": with scene 2 active, scene 3 loads.
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex + 1));
       
    }

    // Function to reload the current level
    public void LoadSameLevel()
    {
        // Only reloading build index 2 costs a wrong guess; other scenes reload without penalty.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            addGuesses(false);
        }
        
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex));
       
    }

    // Function to load a specific level by index
    public void LoadNextLevelByIndex(int indexScene)
    {
        StartCoroutine(LoadLevel(indexScene));
    }

    public void LoadMenu()
    {
        // A new run starts from the menu: its guesses start over
        actualGuesses = 0;
        // Both counters go back to zero before the menu loads.
        actualRightGuesses = 0;
        StartCoroutine(LoadLevel(0));
    }

    // Coroutine to load a level with a transition effect
    IEnumerator LoadLevel(int levelIndex)
    {
        // Play the transition start animation
        transition.SetTrigger("Start");

        // Wait for the transition to complete
        yield return new WaitForSeconds(transitionTime);

        // Load the next level
        SceneManager.LoadScene(levelIndex);

        // Reset the trigger for the next transition
        transition.ResetTrigger("Start");
    }

        private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" )
        {
            // Requires a PlayerManager on the Player-tagged object. Its lostness and battery are
            // stored under these keys before the scene changes.
            PlayerPrefs.SetFloat("lostnessOnStartLvl", collision.gameObject.GetComponent<PlayerManager>().currentLostness);
            PlayerPrefs.SetFloat("batteryOnStartLvl", collision.gameObject.GetComponent<PlayerManager>().currentBattery);
            LoadNextLevel();            
        }
    }

    public void getEnding(int numberEnding)
    {
        PlayerPrefs.SetInt("endingChoice", numberEnding);
        // Every ending goes to build index 4, with the chosen number left in "endingChoice".
        LoadNextLevelByIndex(4);
    }
}
