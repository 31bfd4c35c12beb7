/*
 * Runs the aircraft selection screen: every aircraft in the player's data is spawned in a row
 * along x, and the camera glides to the selected one. The labels and buttons switch depending on
 * whether that aircraft has been bought. Purchase, play, paint and upgrade actions store the
 * selected index in playerStats.playerData.currentAircraftIndex and save it before loading another
 * scene, which is where the flight scene reads which aircraft to spawn.
 */
using UnityEngine;

public class HangarManager : MonoBehaviour
{
    /// <summary>
    /// The spacing on x between neighboring aircraft. With 15, they sit at x = 0, 15, 30 and so on.
    /// </summary>
    public float distanceBetweenAircraft = 15.0f;

    public float cameraY = 10.0f;
    public float cameraZ = 10.0f;
    /// <summary>
    /// Set by DisplayAircraftAtCurrentIndex; Update eases the camera toward it.
    /// </summary>
    Vector3 cameraTargetPosition;

    /// <summary>
    /// Starts at the saved aircraft, so the hangar opens on the aircraft currently in use.
    /// </summary>
    int currentIndex = 0;
    GameObject[] aircraftInstances;

    PlayerStats playerStats;
    Vector3 nextAircraftPosition = Vector3.zero;

    public UILabel aircraftNameLabel;
    public UILabel scoreBonusLabel;
    public UILabel coinCountLabel;
    public UILabel gemCountLabel;
    public GameObject purchaseButtonObject;
    public GameObject playButtonObject;
    public GameObject changeColorButtonObject;
    public UILabel purchaseButtonLabel;
    public GameObject noCoinAlertObject;
    public GameObject upgradeButtonObject;

    // Use this for initialization
    public void Start()
    {
        playerStats = (PlayerStats) FindObjectOfType(typeof(PlayerStats));
        // The saved index must lie within the aircraft list, because it is used directly as an
        // array index.
        currentIndex = playerStats.playerData.currentAircraftIndex;

        InstantiateAircraftInstances();
        DisplayAircraftAtCurrentIndex();
        // Hides the no-coins alert when the scene opens.
        DismissAlert();
    }

    // Update is called once per frame
    public void Update()
    {
        // Each frame covers 10% of the remaining gap, so the camera slows as it nears the target.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, cameraTargetPosition, 0.1f);

        // Concatenating with an empty string turns the number into text.
        coinCountLabel.text = string.Empty + playerStats.wallet.GetCoins();
        gemCountLabel.text = string.Empty + playerStats.wallet.GetGems();
    }

    void InstantiateAircraftInstances()
    {
        aircraftInstances = new GameObject[playerStats.playerData.aircrafts.Length];

        var index = 0;
        foreach(Aircraft aircraft in playerStats.playerData.aircrafts)
        {
            aircraftInstances[index] = (GameObject)Instantiate(aircraft.prefab, this.nextAircraftPosition, Quaternion.identity);
            // Each aircraft is placed at the current position, then the position moves one step
            // along x for the next aircraft.
            nextAircraftPosition.x = nextAircraftPosition.x + distanceBetweenAircraft;
            
            var controller = (PlayerController) aircraftInstances[index].GetComponent(typeof(PlayerController));
            // hangarMode keeps these display copies from acting as a flying player.
            controller.hangarMode = true;

            var material = playerStats.AircraftMaterialForColor(aircraft.currentColor);
            var materialReplacer = (MaterialReplacer) aircraftInstances[index].GetComponent(typeof(MaterialReplacer));
            materialReplacer.ApplyMaterialToAllRenderers(material);

            index++;
        }
    }

    void DisplayAircraftAtCurrentIndex()
    {
        var aircraftInstance = aircraftInstances[currentIndex];
        Debug.Log("Moving to " + aircraftInstance.transform.position);
        
        cameraTargetPosition = aircraftInstance.transform.position;
        // Only x follows the aircraft; the camera keeps the fixed height and depth set by cameraY
        // and cameraZ.
        cameraTargetPosition.y = cameraY;
        cameraTargetPosition.z = cameraZ;

        var currentAircraft = playerStats.playerData.aircrafts[currentIndex];
        aircraftNameLabel.text = currentAircraft.name;
        scoreBonusLabel.text = string.Format("Score Bonus: {0}%", currentAircraft.scoreBonus);

        // An aircraft that has been bought gets play, paint and upgrade buttons. An aircraft not
        // yet bought gets only a buy button showing its price.
        if(currentAircraft.isPurchased)
        {
            purchaseButtonObject.SetActive(false);
            playButtonObject.SetActive(true);
            changeColorButtonObject.SetActive(true);
            upgradeButtonObject.SetActive(true);
        }
        else
        {
            purchaseButtonObject.SetActive(true);
            purchaseButtonLabel.text = string.Format("{0}", currentAircraft.cost);
            playButtonObject.SetActive(false);
            changeColorButtonObject.SetActive(false);
            upgradeButtonObject.SetActive(false);
        }
    }

    public void NextAircraftAction()
    {
        currentIndex++;
        // Wraps from the last aircraft to the first. For example, with 4 aircraft, index 3 goes to
        // 0.
        if(currentIndex == aircraftInstances.Length) currentIndex = 0;

        DisplayAircraftAtCurrentIndex();
    }

    public void PreviousAircraftAction()
    {
        currentIndex--;
        // Wraps from the first aircraft to the last, so index 0 goes to Length − 1.
        if(currentIndex == -1) currentIndex = aircraftInstances.Length - 1;

        DisplayAircraftAtCurrentIndex();
    }

    public void PurchaseCurrentAircraftAction()
    {
        //CURRENCY
        var currentAircraft = playerStats.playerData.aircrafts[currentIndex];
        if(playerStats.wallet.SpendCoins(currentAircraft.cost) == TransactionStatus.Successful)
        {
            // Buying also makes the aircraft the current one and saves at once, and the refresh
            // then shows the play buttons.
            currentAircraft.isPurchased = true;
            playerStats.playerData.currentAircraftIndex = currentIndex;
            playerStats.Save();

            DisplayAircraftAtCurrentIndex();
        }
        else
        {
            Debug.Log("Not enuf coins!");
            ShowNoCoinsAlert();
        }
    }

    public void ChangeColorAction()
    {
        var currentAircraft = playerStats.playerData.aircrafts[currentIndex];
        if(currentAircraft.isPurchased)
        {
            // The index is saved before the scene changes because the next scene reads the current
            // aircraft from the saved data.
            playerStats.playerData.currentAircraftIndex = currentIndex;
            playerStats.Save();

            SceneLoadHelper.LoadPaintShop();
        }
        else
        {
            Debug.Log("Aircraft not purchased!");
        }
    }

    public void UpgradeAction()
    {
        var currentAircraft = playerStats.playerData.aircrafts[currentIndex];
        if(currentAircraft.isPurchased)
        {
            playerStats.playerData.currentAircraftIndex = currentIndex;
            playerStats.Save();

            SceneLoadHelper.LoadUpgradesWithBackToSceneName(SceneLoadHelper.HANGAR_SCENE_NAME);
        }
        else
        {
            Debug.Log("Aircraft not purchased!");
        }
    }

    public void PlayAction()
    {
        var currentAircraft = playerStats.playerData.aircrafts[currentIndex];
        if(currentAircraft.isPurchased)
        {
            // The flight scene spawns whichever aircraft index is saved here.
            playerStats.playerData.currentAircraftIndex = currentIndex;
            playerStats.Save();

            SceneLoadHelper.LoadStage();
        }
        else
        {
            Debug.Log("Aircraft not purchased!");
        }
    }

    public void BackButtonAction()
    {
        SceneLoadHelper.LoadMainMenu();
    }

    //ALERT PANEL
    public void ShowNoCoinsAlert()
    {
        noCoinAlertObject.SetActive(true);
    }

    public void DismissAlert()
    {
        noCoinAlertObject.SetActive(false);
    }

    public void LoadStoreScene()
    {
        // Loads the store by scene name directly instead of going through a SceneLoadHelper load
        // method.
        Application.LoadLevel(SceneLoadHelper.STORE_SCENE_NAME);
    }
}
