/*
 * Fills a resolution dropdown from the screen's supported resolutions and preselects the current
 * one, then applies the resolution, fullscreen and quality choices sent by UI controls.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class SettingsMenu : MonoBehaviour
{
    public Resolution[] resolutions;

    public TMP_Dropdown resolutionDropdown;

    void Start(){
        resolutions = Screen.resolutions;

        resolutionDropdown.ClearOptions();

        List<string> options = new List<string>();

        // Stays 0 if no entry matches; if several match, the last index wins because the loop
        // overwrites it.
        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);

            if (resolutions[i].width == Screen.currentResolution.width &&
                resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }

        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue();
    }

    public void SetResolution(int resolutionIndex)
    {
        // The index must refer to the array filled at Start, in the same order as the dropdown
        // options; the current fullscreen state is kept.
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);

    }

    public void FullscreenMode(bool isChecked)
    {
        Screen.fullScreen = isChecked;
    }

    public void SetQuality(int qualityIndex)
    {

        QualitySettings.SetQualityLevel(qualityIndex);

    }
}
