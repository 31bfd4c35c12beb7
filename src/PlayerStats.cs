/*
 * Holds the player's persistent state (aircraft data, wallet, power durations and options) in one
 * object kept across scene loads. The scene managers find it with FindObjectOfType. Start loads
 * every part, while Save writes only playerData. Wallet, power durations and options are saved
 * through their own calls, such as options.Save and the AndSave methods.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerStats : MonoBehaviour
{
    public PlayerData playerData;

    [HideInInspector]
    public Wallet wallet;
    public int defaultCoins;
    public int defaultGems;

    public PowerDurations powerDurations;

    [HideInInspector]
    public Options options;

    public Material yellowMaterial;
    public Material blueMaterial;
    public Material greenMaterial;
    public Material orangeMaterial;
    public Material redMaterial;
    public Material pinkMaterial;

    // Only the first instance of this needs to be instantiated. The rest should be destroyed.
    [NonSerialized]
    public static bool firstInstanceInitialized = false;

    /// <summary>
    /// The static flag lets only the first instance survive scene loads, and any later copy is
    /// destroyed. The frame rate and screen sleep settings are applied in both cases.
    /// </summary>
    public virtual void  Awake ()
    {
        if (!firstInstanceInitialized) {
            DontDestroyOnLoad(gameObject);
            firstInstanceInitialized = true;
        } else {
            Destroy(gameObject);
        }
        
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    
    public virtual void  Start ()
    {
        Load();
    }
    
    public virtual void  Load ()
    {
        playerData.Load();
        wallet.Load(defaultCoins, defaultGems);
        powerDurations.Load();
        options.Load();
    }
    
    public virtual void  AddDistance (long distance)
    {
        // Adds to the running total and saves at once, so every call writes the player data.
        playerData.totalDistanceTravelled = playerData.totalDistanceTravelled + distance;
        Save();
    }
    
    public virtual void  Save ()
    {
        playerData.Save();
    }
    
    public virtual Material AircraftMaterialForColor (AircraftColor color)
    {
        // Returns null for any colour outside the six cases. Callers pass the result straight to
        // the material replacer.
        Material material = null;

        switch(color)
        {
        case AircraftColor.Green:
            material = greenMaterial;
            break;
        case AircraftColor.Orange:
            material = orangeMaterial;
            break;
        case AircraftColor.Red:
            material = redMaterial;
            break;
        case AircraftColor.Pink:
            material = pinkMaterial;
            break;
        case AircraftColor.Yellow:
            material = yellowMaterial;
            break;
        case AircraftColor.Blue:
            material = blueMaterial;
            break;
        }

        return material;
    }

    /// <summary>
    /// Same lookup as PaintShopManager.CurrentAircraft: the current index into
    /// playerData.aircrafts.
    /// </summary>
    public virtual Aircraft GetCurrentAircraft ()
    {
        return playerData.aircrafts[playerData.currentAircraftIndex];
    }
}
