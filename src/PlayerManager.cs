using UnityEngine;
using UnityEngine.Rendering.Universal;

public class PlayerManager : MonoBehaviour
{
    [Header("Player Lostness Settings")]
    public float maxLostness = 100f;
    public UILostness lostnessBarUI;
    public float currentLostness;
    
    [Header("Player Battery Settings")]
    public float maxBattery = 100f;
    public float drainRate = 5f; // Battery drain per second when flashlight is on
    public float rechargeRate = 10f; // Battery recharge per second
    public bool isRecharging;
    public float currentBattery;

    public bool isEquipped;

    public void enableFlashlightUI()
    {
        lostnessBarUI.GetComponent<UILostness>().batterySlider.gameObject.SetActive(true);
    }

    // Dim the flashlight (whenever battery is 0)
     public void TurnOffFlashlight()
    {
        Light2D light = GetComponentInChildren<Light2D>();
        light.intensity = 0.1f;
    }

    // Turn the flashlight back on when there is battery left
    public void TurnOnFlashlight()
    {
        if (currentBattery > 0) {
            Light2D light = GetComponentInChildren<Light2D>();

            light.intensity = 1f;
        }
    }

    // Recharge battery when entering charger
    public void RechargeBattery(float rechargeRate)
    {
        if (currentBattery < maxBattery)
        {
            lostnessBarUI.StartRecharging();
        } 
        else
        {
            lostnessBarUI.StopRecharging();
        }
    }
}
