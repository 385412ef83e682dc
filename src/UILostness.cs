using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps its own copies of PlayerManager's lostness and battery, runs drain and recharge, and
/// writes both values back.
/// </summary>
public class UILostness : MonoBehaviour
{
    [Header("Player Status")]
    public Sprite[] lostnessStages;  // Array for different lostness stage images
    public Sprite[] flashlightStages;  // Array for different flashlight stage images
     public PlayerManager playerManager;

    [Header("UI Components")]
    public Slider lostnessSlider;
    public Image lostnessStageImage;  // Image component for displaying the lostness stage image
    public Gradient lostnessGradient;  // Gradient for lostness progress fill color

    public Slider batterySlider;
    public Image flashlightStageImage;  // Image component for displaying the flashlight stage image

    private float currentLostness;
    private float maxLostness;
    private float maxBattery;
    private bool isRecharging;
    private float drainRate;
    private float rechargeRate;
    private float currentBattery;

    private void Start()
    {
        // Get PlayerManager Components
        maxLostness = playerManager.GetComponent<PlayerManager>().maxLostness;
        currentLostness = playerManager.GetComponent<PlayerManager>().currentLostness;

        // Ensure the Lostness Slider (background) is at the back
        lostnessSlider.transform.SetAsFirstSibling();

        // The value read above is discarded, so every scene starts at maxLostness. Lostness works
        // as health here: damage lowers it and zero ends the game.
        currentLostness = maxLostness;  // Start with full lostness

        // Get PlayerManager Components
        maxBattery = playerManager.GetComponent<PlayerManager>().maxBattery;
        drainRate = playerManager.GetComponent<PlayerManager>().drainRate;
        rechargeRate = playerManager.GetComponent<PlayerManager>().rechargeRate;
        // Copied once; after this, only StartRecharging, StopRecharging and a full battery change
        // it.
        isRecharging = playerManager.GetComponent<PlayerManager>().isRecharging;
        currentBattery = playerManager.GetComponent<PlayerManager>().currentBattery;

        // Same for battery: each scene starts at maxBattery.
        currentBattery = maxBattery;  // Start with full battery
        UpdateLostnessUI();
        UpdateBatteryUI();
    }

    private void Update()
    {
        // Battery changes and battery UI refresh happen only while PlayerManager reports
        // isEquipped.
        if(playerManager.GetComponent<PlayerManager>().isEquipped){
            if (!isRecharging)
            {
                 DrainBattery();
            }
            else
            {
                 RechargeBattery();
            }

             // Update UI Bars
             UpdateBatteryUI();
        }
       

    }

    public void TakeDamage(float amount)
    {
        // Reduce current lostness by the damage amount
        currentLostness -= amount;
        currentLostness = Mathf.Clamp(currentLostness, 0, maxLostness);  // Ensure lostness stays within bounds
        UpdateLostnessUI();
    }

    public void Heal(float amount)
    {
        // Increase current lostness by the healing amount
        currentLostness += amount;
        currentLostness = Mathf.Clamp(currentLostness, 0, maxLostness);  // Ensure lostness stays within bounds
        UpdateLostnessUI();
    }

    private void UpdateLostnessUI()
    {
        // Start the coroutine to smoothly change the slider value
        StartCoroutine(SmoothSliderTransition(lostnessSlider.value, currentLostness / maxLostness));

        // Get the current percentage for the progress fill
        float lostnessPercentage = currentLostness / maxLostness;
        // For example, 30 of 100 gives 30, which is above 25, so stage 2 shows. The bounds are
        // strict, so exactly 75 shows stage 1. lostnessStages needs four sprites.
        float lostnessPercentageStage = lostnessPercentage * 100f; // Convert percentage (0-1) to percentage (0-100)
        // Written back so GameManager can store it when the level exits.
        playerManager.GetComponent<PlayerManager>().currentLostness = currentLostness;

        // Update the progress fill color using the gradient
        Color fillColor = lostnessGradient.Evaluate(lostnessPercentage);
        lostnessSlider.fillRect.GetComponent<Image>().color = fillColor;  // Set the color of the fill

        // Determine and set the stage based on lostness percentage
        if (lostnessPercentageStage > 75f)
        {
            lostnessStageImage.sprite = lostnessStages[0];
        }
        else if (lostnessPercentageStage > 50f)
        {
            lostnessStageImage.sprite = lostnessStages[1];
        }
        else if (lostnessPercentageStage > 25f)
        {
            lostnessStageImage.sprite = lostnessStages[2];
        }
        else
        {
            lostnessStageImage.sprite = lostnessStages[3];

        }

        // if lostness is 0 enter game over
        if (lostnessPercentageStage <= 0f)
        {
            // Lostness at 0 selects ending 1.
            GameManager.instance.getEnding(1);     
        }
    }

    // Coroutine to handle smooth slider movement
    private IEnumerator SmoothSliderTransition(float from, float to)
    {
        float elapsed = 0f;
        float duration = 0.5f;  // Time for the transition

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // The last frame can push elapsed past duration. Mathf.Lerp clamps t to 0–1, so the
            // slider ends exactly on the target.
            lostnessSlider.value = Mathf.Lerp(from, to, elapsed / duration);
            yield return null;  // Wait for the next frame
        }
    }


    private void DrainBattery()
    {
        // Simulate battery drain while the flashlight is on
        if (currentBattery > 0)
        {
            // The rate is per second. The battery can dip below zero for one frame; the next
            // frame's else branch sets it to 0.
            currentBattery -= drainRate * Time.deltaTime;
            if (currentLostness < maxLostness)
            {
                // While charge remains, lostness recovers 10 per second up to its maximum.
                Heal(10f * Time.deltaTime);
            }
        }
        else
        {
            currentBattery = 0;
            playerManager.GetComponent<PlayerManager>().TurnOffFlashlight();
            // Take damage when battery die
            TakeDamage(10f * Time.deltaTime);  // 10 damage per second over time
        }
    }

    private void RechargeBattery()
    {
        // Simulate battery recharge with the charger
        if (currentBattery < maxBattery)
        {
            // This can overshoot maxBattery by one frame; the next frame clamps it and ends
            // recharging.
            currentBattery += rechargeRate * Time.deltaTime;

            // Turn the flashlight back on while recharging
            playerManager.GetComponent<PlayerManager>().TurnOnFlashlight();
        }
        else
        {
            currentBattery = maxBattery;
            // Once full, the next equipped frame drains again.
            isRecharging = false;  // Stop recharging if battery is full
        }
    }

    private void UpdateBatteryUI()
    {
        // Update the UI images based on the current battery status
        if (currentBattery <= 0)
        {
            // flashlightStages needs at least two sprites.
            flashlightStageImage.sprite = flashlightStages[1]; // Image for 0 or low battery
        }
        else
        {
            flashlightStageImage.sprite = flashlightStages[0]; // Image for normal battery level
        }

        playerManager.GetComponent<PlayerManager>().currentBattery = currentBattery;

        // Update the battery slider
        if (batterySlider != null)
        {
            // Shown as a fraction: 25 of 100 gives 0.25. The battery slider is optional.
            batterySlider.value = currentBattery / maxBattery;
        }
    }

    // Start recharging the battery when the player enters the charger's trigger zone
    public void StartRecharging()
    {
        isRecharging = true;
    }

    public void StopRecharging()
    {
        isRecharging = false;
    }
}
