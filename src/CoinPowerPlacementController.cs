/*
 * Places coin groups and power-ups ahead of the player and reuses them once the player has passed
 * them along z. Start finds the object tagged Player, creates a fixed pool of coin groups spaced
 * along z, and parks one instance of each power prefab far behind, moving one random power ahead.
 * Each frame, Update moves any passed object to the stored next position. After each placement
 * that position advances by a random gap and takes a random x across the camera's visible width.
 * While magnet mode is on, coins near the player are also pulled toward it.
 */
using UnityEngine;

[System.Serializable]
public class CoinPowerPlacementController : MonoBehaviour {
	public GameObject coinPrefab;
	
	public int numberOfCoinInstances;
	private GameObject[] coinInstances;
	
	public float coinMinDistance;
	public float coinMaxDistance;
	
	public Vector3 coinInitialPosition;
	/// <summary>
	/// Where the next coin group goes; it only moves forward, so placed groups stay in z order.
	/// </summary>
	private Vector3 coinNextPosition;
	
	public GameObject[] powerPrefabs;
	
	private GameObject[] powerInstances;
	private GameObject currentPowerOnscreen;
	
	public float powerMinDistance;
	public float powerMaxDistance;
	
	public Vector3 powerInitialPosition;
	private Vector3 powerNextPosition;
	
	public float coinMagnetRadius			= 3;
	public float recycleAfter			= 10;
	
	private Transform player;
	private bool magnetCoinsToPlayer;
	
	public virtual void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		InitializeCoins();
		InitializePowers();
	}
	
	public virtual void Update () {
		RecycleCoins();
		RecyclePowers();
		if (magnetCoinsToPlayer) {
			foreach (var obj in coinInstances) {
				var generator = obj.GetComponent(typeof(CoinPatternGenerator)) as CoinPatternGenerator;
				foreach (var coin in generator.Coins()) {
					var distance = Vector3.Distance(player.position, coin.transform.position);
					if (distance <= coinMagnetRadius) {
						// Slerp with t = 0.1 moves the coin part of the way each frame, so it
						// closes in over several frames instead of snapping onto the player.
						coin.transform.position = Vector3.Slerp(coin.transform.position, player.transform.position, 0.1f);
					}
				}
			}
		}
	}
	
	private void InitializeCoins () {
		coinNextPosition = coinInitialPosition;
		coinInstances = new GameObject[numberOfCoinInstances];
		for (var i = 0; i < numberOfCoinInstances; ++i) {
			coinInstances[i] = Instantiate(coinPrefab, coinNextPosition, Quaternion.identity) as GameObject;
			SetNextCoinPosition();
		}
	}
	
	private void InitializePowers () {
		powerNextPosition = powerInitialPosition;
		powerInstances = new GameObject[powerPrefabs.Length];
		for (var i = 0; i < powerInstances.Length; ++i) {
			// Parked at z -1000, behind the run, until picked; only currentPowerOnscreen is placed
			// ahead.
			powerInstances[i] = Instantiate(powerPrefabs[i], new Vector3(0, 0, -1000), Quaternion.identity) as GameObject;
		}
		currentPowerOnscreen = powerInstances[Random.Range(0, powerInstances.Length)];
		currentPowerOnscreen.transform.position = powerNextPosition;
		SetNextPowerPosition();
	}
	
	private void RecycleCoins () {
		foreach (var coin in coinInstances) {
			// A group counts as passed once it is more than recycleAfter units behind the player;
			// e.g. player z 50 and coin z 38 give 12, above the default 10.
			if ((player.position.z - coin.transform.position.z) > recycleAfter) {
				coin.transform.position = coinNextPosition;
				(coin.GetComponent(typeof(CoinPatternGenerator)) as CoinPatternGenerator)
					.GenerateRandomPattern();
				SetNextCoinPosition();
			}
		}
	}
	
	private void RecyclePowers () {
		if ((player.position.z - currentPowerOnscreen.transform.position.z) > recycleAfter) {
			// The same power can be picked again, in which case it just moves forward.
			currentPowerOnscreen = powerInstances[Random.Range(0, powerInstances.Length)];
			currentPowerOnscreen.transform.position = powerNextPosition;
			SetNextPowerPosition();
		}
	}
	
	private void SetNextCoinPosition () {
		coinNextPosition.z += Random.Range(coinMinDistance, coinMaxDistance);
		// Viewport x 0 and 1 at the player's distance from the camera give the screen's left and
		// right edges in world space, so x lands somewhere visible.
		var distance = Vector3.Distance(player.position, Camera.main.transform.position);
		var left = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
		var right = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance));
		coinNextPosition.x = Random.Range(left.x, right.x);
	}
	
	private void SetNextPowerPosition () {
		powerNextPosition.z += Random.Range(powerMinDistance, powerMaxDistance);
		var distance = Vector3.Distance(player.position, Camera.main.transform.position);
		var left = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
		var right = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance));
		powerNextPosition.x = Random.Range(left.x, right.x);
	}
	
	public virtual void StartMagnetCoinsToPlayer () {
		magnetCoinsToPlayer = true;
	}
	
	public virtual void StopMagnetCoinsToPlayer () {
		magnetCoinsToPlayer = false;
	}
}
