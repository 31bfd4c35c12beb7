/*
 * Binds the options screen's checkboxes to the Options object held by the persistent PlayerStats.
 * Awake fetches that object, Start copies its values into the checkboxes, and BackButtonAction
 * copies them back, saves and returns to the main menu.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionsManager : MonoBehaviour
{
    public UICheckbox accelerometerCheckBox;
    public UICheckbox touchCheckBox;
    public UICheckbox soundCheckBox;
    public UICheckbox showTutorialCheckBox;
    public UICheckbox lowCheckBox;
    public UICheckbox mediumCheckBox;
    public UICheckbox highCheckBox;

    PlayerStats playerStats;
    Options options;

    /// <summary>
    /// Runs before Start, so options is set by the time Start reads it. It assumes a PlayerStats
    /// object exists in the scene.
    /// </summary>
    public virtual void  Awake ()
    {
        playerStats = (PlayerStats)FindObjectOfType(typeof(PlayerStats));
        options = playerStats.options;
    }
    
    public virtual void  Start ()
    {
        accelerometerCheckBox.isChecked = options.useAccelerometer;
        // Touch is shown as the inverse of the accelerometer flag. BackButtonAction reads only the
        // accelerometer box, so touch has no stored value of its own.
        touchCheckBox.isChecked = !options.useAccelerometer;
        soundCheckBox.isChecked = options.isSoundOn;
        showTutorialCheckBox.isChecked = options.showTutorial;

        // If the stored sensitivity matches none of the three presets, the Medium box is shown
        // checked.
        if (options.accelerometerSensitivity == options.LowSensitivity()) {
            lowCheckBox.isChecked = true;
        } else if (options.accelerometerSensitivity == options.MediumSensitivity()) {
            mediumCheckBox.isChecked = true;
        } else if (options.accelerometerSensitivity == options.HighSensitivity()) {
            highCheckBox.isChecked = true;
        } else {
            mediumCheckBox.isChecked = true;
        }
    }
    
    public virtual void  BackButtonAction ()
    {
        options.useAccelerometer = accelerometerCheckBox.isChecked;
        options.isSoundOn = soundCheckBox.isChecked;
        options.showTutorial = showTutorialCheckBox.isChecked;

        // If no sensitivity box is checked, the stored sensitivity is left unchanged.
        if (lowCheckBox.isChecked) {
            options.accelerometerSensitivity = options.LowSensitivity();
        } else if (mediumCheckBox.isChecked) {
            options.accelerometerSensitivity = options.MediumSensitivity();
        } else if (highCheckBox.isChecked) {
            options.accelerometerSensitivity = options.HighSensitivity();
        }

        options.Save();
        SceneLoadHelper.LoadMainMenu();
    }
}
