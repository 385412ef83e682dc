using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [Header("Objects")]
    public List<GameObject> interactiveObjects;  // List to hold all interactive objects
    private HashSet<GameObject> alteredObjects = new HashSet<GameObject>();          // Set to track deactivated objects

    /// <summary>
    /// At most two objects are hidden per level, fewer if the list is shorter.
    /// </summary>
    private int maxChanges = 2;                            // Maximum number of objects to alter
    private bool oneLoop = true;


    /// <summary>
    /// The counters persist in GameManager, so the end checks run once per level load. Reaching
    /// neededGuesses right guesses is checked before the miss limit.
    /// </summary>
    void Start()
    {
        // Randomly select objects to alter
        RandomlyAlterObjects();

        // Win or losse condition
        if (GameManager.instance.actualRightGuesses == GameManager.instance.neededGuesses)
        {
            GameManager.instance.getEnding(5);   
        }
        else if (GameManager.instance.actualGuesses >= GameManager.instance.maxGuesses )
        {
            GameManager.instance.getEnding(4);   
        }
    }

    void Update(){
        // Fires once per load after every hidden object is found. With an empty interactiveObjects
        // list nothing is hidden, so the guess counts on the first frame.
        if (alteredObjects.Count == 0 && oneLoop)
        {
            GameManager.instance.actualRightGuesses += 1;
            oneLoop = false;
        }
    }

    void RandomlyAlterObjects()
    {
         // Clear the tracking list at the start
        alteredObjects.Clear();

         // Copy of the candidates that can still be altered
        List<GameObject> candidateObjects = new List<GameObject>(interactiveObjects);
        

        // Up to maxChanges objects are altered
        for (int i = 0; i < maxChanges; i++)
        {
            // Ensure there are objects left to alter
            if (candidateObjects.Count == 0) break;

            // Select a random object
            int randomIndex = Random.Range(0, candidateObjects.Count);
            GameObject selectedObject = candidateObjects[randomIndex];

            selectedObject.SetActive(false);
            alteredObjects.Add(selectedObject);
            // Removing the pick keeps the same object from being hidden twice. Random.Range with
            // ints excludes the maximum, so the index stays valid.
            candidateObjects.RemoveAt(randomIndex);
        }
    }

    
    public void PlayerInteraction(GameObject obj)
    {
        foreach (Transform child in obj.transform)
        {
            // Only the first inactive child is checked. Removing an object not in the set changes
            // nothing.
            if(!child.gameObject.activeSelf){
                alteredObjects.Remove(child.gameObject);
                break;
            }
        }
    }
}
