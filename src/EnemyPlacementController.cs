/*
 * Places enemy aircraft in a strip ahead of the player and reuses them instead of spawning new
 * ones. Start builds a material list that leaves out the player's own color, creates a fixed pool
 * of instances, then lines them up ahead of enemyInitialPosition. Each frame, Recycle moves any
 * enemy that has fallen more than recycleAfter behind the player to enemyNextPosition, repaints it
 * and decides whether it will try to block the player. enemyNextPosition is shared state: every
 * placement reads it and then advances it past the furthest enemy.
 */
using UnityEngine;

public class EnemyPlacementController : MonoBehaviour
{
    public GameObject[] enemyPrefabs;
    public int numberOfInstancesPerPrefab;
    public ColorMaterial[] enemyColorMaterials;
    /// <summary>
    /// Colors enemies may use, filled in Start; it never includes the player's current color.
    /// </summary>
    Material[] enemyMaterials;

    public Vector3 enemyInitialPosition;
    /// <summary>
    /// Where the next placed or recycled enemy goes; SetNextEnemyPosition always pushes it beyond
    /// the furthest enemy.
    /// </summary>
    Vector3 enemyNextPosition;
    /// <summary>
    /// Compared with player.z minus enemy.z, so it counts only enemies behind the player.
    /// </summary>
    public float recycleAfter = 10; //distance to player
    /// <summary>
    /// The gap ahead of the furthest enemy is drawn between minZDistance and maxZDistance.
    /// </summary>
    public float minZDistance;
    public float maxZDistance;

    GameObject[] enemyInstances;
    Transform player;
    PlayerStats playerStats;

    // Use this for initialization
    public void Start()
    {
        // The player and PlayerStats must be found first, because SetNextEnemyPosition reads
        // player.position and the material filter reads the current aircraft.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerStats = (PlayerStats) FindObjectOfType(typeof(PlayerStats));
        
        Aircraft currentAircraft = playerStats.playerData.aircrafts[playerStats.playerData.currentAircraftIndex];

        int j = 0;
        // The array is one shorter than enemyColorMaterials, which fits the single entry skipped
        // below for the player's current color.
        enemyMaterials = new Material[enemyColorMaterials.Length - 1];
        // j only advances on kept entries, so the kept materials end up packed at the front with
        // no gaps.
        for(var i=0; i<enemyColorMaterials.Length; i++)
        {
            if(currentAircraft.currentColor == enemyColorMaterials[i].color)
            {
                Debug.Log(string.Format("Skipping {0} for enemy", enemyColorMaterials[i].color));
            }
            else
            {
                enemyMaterials[j] = enemyColorMaterials[i].material;
                j++;
            }
        }

        // The instances must exist before SetEnemyInitialPositions can place them.
        CreateEnemyPlaneArray();
        SetEnemyInitialPositions();
    }
	
    // Update is called once per frame
    public void Update()
    {
        Recycle();
    }

    void CreateEnemyPlaneArray()
    {
        // The pool is numberOfInstancesPerPrefab copies of each prefab. For example, 3 prefabs × 4
        // = 12 instances, and if either value is 0 the pool is empty.
        enemyInstances = new GameObject[numberOfInstancesPerPrefab * enemyPrefabs.Length];

        // Working list of prefabs still allowed more copies. Entries are removed as their quota
        // fills, so later random picks only land on prefabs with room.
        UnityScript.Lang.Array enemyConfigsWithCount = new UnityScript.Lang.Array();
        for(var i=0; i<enemyPrefabs.Length; i++)
        {
            PrefabWithCount config = new PrefabWithCount();
            config.prefab = enemyPrefabs[i];
            config.count = 0;
            enemyConfigsWithCount.Push(config);
        }

        // New instances are parked far behind (z = -1000) until SetEnemyInitialPositions moves
        // them. At that depth they never win the furthest-enemy search.
        var emptyPosition = new Vector3(0.0f, 0.0f, -1000.0f);
		for(var i=0; i<enemyInstances.Length; i++)
        {
            // The integer Random.Range excludes its upper bound, so any index from 0 to length−1
            // can be drawn.
            var randomIndex = Random.Range(0, enemyConfigsWithCount.length);
            var enemyConfig = (PrefabWithCount) enemyConfigsWithCount[randomIndex];
            enemyInstances[i] = (GameObject) Instantiate(enemyConfig.prefab, emptyPosition, Quaternion.identity);
            var enemyController = (EnemyController) enemyInstances[i].AddComponent(typeof(EnemyController));
            enemyController.shouldObstructPlayer = false;
            enemyController.moveAgainAfter = 5.0f;

            // When this prefab reaches its quota it is dropped from the list. With 4 per prefab,
            // the fourth pick of a prefab removes it.
            enemyConfig.count = enemyConfig.count + 1;
            if(enemyConfig.count == numberOfInstancesPerPrefab)
            {
                enemyConfigsWithCount.RemoveAt(randomIndex);
            }
        }
    }

    void SetEnemyInitialPositions()
    {
        // Placement starts from the inspector position and moves forward from there.
        enemyNextPosition = enemyInitialPosition;
		for(var i=0; i<enemyInstances.Length; i++)
        {
            // The instance is moved before SetNextEnemyPosition runs, so the furthest-enemy search
            // sees it and the next enemy lands beyond it.
            enemyInstances[i].transform.position = enemyNextPosition;
            SetNextEnemyPosition();
            ApplyRandomMaterial((MaterialReplacer) enemyInstances[i].GetComponent(typeof(MaterialReplacer)));
        }
    }

    void ApplyRandomMaterial(MaterialReplacer materialReplacer)
    {
        // Any entry of the filtered list can be chosen, so an enemy never gets the player's color.
        var mat = enemyMaterials[Random.Range(0, enemyMaterials.Length)];
        materialReplacer.ApplyMaterialToAllRenderers(mat);
    }

    void Recycle()
    {
		for(var i=0; i<enemyInstances.Length; i++)
        {
            // Positive when the enemy is behind the player. For example, player z 50 and enemy z
            // 35 give 15, which exceeds the default 10, so that enemy is recycled.
            var distanceToPlayer = player.position.z - enemyInstances[i].transform.position.z;
            if(distanceToPlayer > recycleAfter)
            {
                // A recycled enemy jumps to the front of the line, after which the next position
                // is advanced past it.
                enemyInstances[i].transform.position = enemyNextPosition;
                SetNextEnemyPosition();
                ApplyRandomMaterial((MaterialReplacer) enemyInstances[i].GetComponent(typeof(MaterialReplacer)));
                
                // The integer range gives 0–14, and 10 of those 15 values lead to obstruction, so
                // about two thirds of recycled enemies try to block the player.
                var randomizer = Random.Range(0, 15);
                if(randomizer < 10)
                {
                    var enemyController = (EnemyController) enemyInstances[i].GetComponent(typeof(EnemyController));
                    enemyController.shouldObstructPlayer = true;
                }
                else
                {
                    var enemyController = (EnemyController) enemyInstances[i].GetComponent(typeof(EnemyController));
                    enemyController.shouldObstructPlayer = false;
                }
            }
        }
    }

    Vector3 FurthestEnemyPosition()
    {
        // Starting from enemyNextPosition means the result is never behind the last planned spot,
        // even when every enemy lies behind it.
        var finalPos = enemyNextPosition;
		for(var i=0; i<enemyInstances.Length; i++)
        {
            if(enemyInstances[i].transform.position.z > finalPos.z) {
                finalPos = enemyInstances[i].transform.position;
            }
        }

        return finalPos;
    }

    void SetNextEnemyPosition()
    {
        enemyNextPosition = FurthestEnemyPosition();
        // For example, a furthest z of 100 with min 20 and max 40 gives a new z between 120 and
        // 140.
        enemyNextPosition.z = enemyNextPosition.z + Random.Range(minZDistance, maxZDistance);

        // This player-to-camera distance is used as the viewport depth, so the bounds are measured
        // at the player's distance from the camera.
        var horizontalCameraDistance = Vector3.Distance(player.position, Camera.main.transform.position);
        // Viewport x 0 and 1 are the left and right edges of the view, turned into world points at
        // that depth.
        var leftCameraBound = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, horizontalCameraDistance));
        var rightCameraBound = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 0.0f, horizontalCameraDistance));

        // The enemy gets a random x within the visible width, while y keeps the value from the
        // furthest enemy.
        enemyNextPosition.x = Random.Range(leftCameraBound.x, rightCameraBound.x);
    }
}
