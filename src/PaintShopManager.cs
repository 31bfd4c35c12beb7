/*
 * Runs the paint shop scene. It spawns a display copy of the player's current aircraft, lets the
 * player step through six colours as a preview, and charges coins to make the previewed colour
 * permanent. selectedColorIndex is the shared cursor. ApplyColor only repaints the spawned
 * instance, while PurchaseCurrentColorAction is the one place that writes the colour into the
 * player's aircraft data and saves it. RefreshUI hides the buy button whenever the preview equals
 * the owned colour.
 */
using System;
using UnityEngine;

[Serializable]
public class PaintShopManager : MonoBehaviour
{
    /// <summary>
    /// Coin price of one repaint. Start also writes it onto the purchase button label.
    /// </summary>
    public int paintJobCost = 25;
    public float cameraY = 10.0f;
    public float cameraZ = 10.0f;
    Vector3 cameraTargetPosition;

    GameObject aircraftInstance;
    PlayerStats playerStats;
    AircraftColor[] availableColors;
    int selectedColorIndex;

    public UILabel coinCountLabel;
    public UILabel gemCountLabel;
    public GameObject purchaseButtonObject;
    public UILabel purchaseButtonLabel;
    public GameObject noCoinAlertObject;

    public virtual void  Start ()
    {
        this.purchaseButtonLabel.text = string.Format("{0}", this.paintJobCost);
        playerStats = (PlayerStats)FindObjectOfType(typeof(PlayerStats));
        InstantiateAircraftInstance();

        // The camera keeps the aircraft's x position and is moved to the fixed cameraY and
        // cameraZ. No rotation is set here.
        cameraTargetPosition = aircraftInstance.transform.position;
        cameraTargetPosition.y = cameraY;
        cameraTargetPosition.z = cameraZ;
        Camera.main.transform.position = cameraTargetPosition;
        
        availableColors = new AircraftColor[6];
        availableColors[0] = AircraftColor.Yellow;
        availableColors[1] = AircraftColor.Red;
        availableColors[2] = AircraftColor.Green;
        availableColors[3] = AircraftColor.Orange;
        availableColors[4] = AircraftColor.Pink;
        availableColors[5] = AircraftColor.Blue;

        // Finds the slot of the owned colour so the preview starts there. If the owned colour is
        // not among the six, index stays 0 and Yellow is previewed. The loop variable color is not
        // read; i tracks the position.
        int index = 0;
        int i = 0;
        foreach (AircraftColor color in availableColors) {
            if (CurrentAircraft().currentColor == availableColors[i]) {
                index = i;
                break;
            }
            ++i;
        }

        // Order matters: ApplyColor sets selectedColorIndex, which RefreshUI then compares against
        // the owned colour.
        ApplyColor(index);
        RefreshUI();
        DismissAlert();

        ChartboostHelper chartboostHelper = (ChartboostHelper)FindObjectOfType(typeof(ChartboostHelper));
        chartboostHelper.ShowInterstitial(ChartboostHelper.PAINTSHOP_INTERSTITIAL);
    }
    
    public virtual void  Update ()
    {
        // Labels are rewritten every frame, so a coin spend shows without an explicit refresh.
        coinCountLabel.text = string.Empty + playerStats.wallet.GetCoins();
        gemCountLabel.text = string.Empty + playerStats.wallet.GetGems();
    }
    
    void  ApplyColor (int index)
    {
        selectedColorIndex = index;
        Material material = playerStats.AircraftMaterialForColor(availableColors[selectedColorIndex]);
        MaterialReplacer replacer = (MaterialReplacer)aircraftInstance.GetComponent(typeof(MaterialReplacer));
        replacer.ApplyMaterialToAllRenderers(material);
    }
    
    void  RefreshUI ()
    {
        Aircraft aircraft = CurrentAircraft();
        if (availableColors[selectedColorIndex] == aircraft.currentColor) {
            purchaseButtonObject.SetActive(false);
        } else {
            purchaseButtonObject.SetActive(true);
        }
    }
    
    Aircraft CurrentAircraft ()
    {
        return playerStats.playerData.aircrafts[playerStats.playerData.currentAircraftIndex];
    }
    
    void  InstantiateAircraftInstance ()
    {
        Aircraft aircraft = CurrentAircraft();
        // Spawned at the world origin, so Start takes the camera's x from this origin position.
        aircraftInstance = (GameObject)Instantiate(aircraft.prefab, Vector3.zero, Quaternion.identity);
        PlayerController controller = (PlayerController)aircraftInstance.GetComponent(typeof(PlayerController));
        controller.hangarMode = true;
        Material material = playerStats.AircraftMaterialForColor(aircraft.currentColor);
        MaterialReplacer replacer = (MaterialReplacer)aircraftInstance.GetComponent(typeof(MaterialReplacer));
        replacer.ApplyMaterialToAllRenderers(material);
    }

    public virtual void  NextColorAction ()
    {
        // Wraps forward: from index 5 it goes to 0, so Blue is followed by Yellow.
        selectedColorIndex++;
        if (selectedColorIndex == availableColors.Length) {
            selectedColorIndex = 0;
        }
        ApplyColor(selectedColorIndex);
        RefreshUI();
    }

    public virtual void  PreviousColorAction ()
    {
        // Wraps backward: from 0 it goes to Length - 1, so Yellow is followed by Blue.
        selectedColorIndex--;
        if (selectedColorIndex == -1) {
            selectedColorIndex = availableColors.Length -1;
        }
        ApplyColor(selectedColorIndex);
        RefreshUI();
    }
    
    public virtual void  PurchaseCurrentColorAction ()
    {
        Aircraft aircraft = CurrentAircraft();
        // The colour is changed and saved only after the spend succeeds. On failure nothing
        // changes and the no-coins alert is shown.
        if (playerStats.wallet.SpendCoins(this.paintJobCost) == TransactionStatus.Successful) {
            aircraft.currentColor = availableColors[selectedColorIndex];
            playerStats.Save();
            // Reports the repaint achievement at 100 percent through Unity's Social API. The
            // callback only logs the outcome.
            Social.ReportProgress("com.zendatro.skyRush.repaint", 100.0f, delegate(bool success) {
                        if (success) {
                            Debug.Log("Reported achievement");
                        } else {
                            Debug.Log("Failed to report to GC");
                        }
            });
            // After a successful purchase the scene goes straight back to the hangar.
            RefreshUI();
            SceneLoadHelper.LoadHangar();
        } else {
            Debug.Log("Not enuf coins!");
            ShowNoCoinsAlert();
        }
    }

    public virtual void  BackButtonAction ()
    {
        SceneLoadHelper.LoadHangar();
    }

    public virtual void  ShowNoCoinsAlert ()
    {
        noCoinAlertObject.SetActive(true);
    }

    public virtual void  DismissAlert ()
    {
        noCoinAlertObject.SetActive(false);
    }
    
    public virtual void  LoadStoreScene ()
    {
        SceneLoadHelper.LoadStore();
    }
}
