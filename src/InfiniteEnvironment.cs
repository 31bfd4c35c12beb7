/*
 * Keeps an endless ground and sky by moving pieces ahead once they drop below the camera's view.
 * Two ground planes are laid end to end in Start, and a few cloud particle systems are spaced
 * cloudDistance apart from cloudInitialPosition. nextZPosition and nextCloudPosition hold where
 * the next moved plane or cloud goes, and each move advances them. Update checks both planes and
 * every cloud each frame. The player is optional: without one, moved clouds keep their previous x.
 */
using UnityEngine;

[System.Serializable]
public class InfiniteEnvironment : MonoBehaviour {
	public GameObject plane1Prefab;
	public GameObject plane2Prefab;
	
	private float xPosition;
	public float yPosition			= -20;
	
	private Transform plane1;
	private Transform plane2;
	
	private float nextZPosition;
	
	public GameObject cloudSystem;
	
	public int cloudCount			= 3;
	private GameObject[] cloudInstances;
	
	public Vector3 cloudInitialPosition;
	
	public float cloudDistance		= 25;
	private Vector3 nextCloudPosition;
	
	private Transform player;
	
	public virtual void Start () {
		if (GameObject.FindGameObjectWithTag("Player") != null) {
			player = GameObject.FindGameObjectWithTag("Player").transform;
		}
		plane1 = (Instantiate(plane1Prefab, new Vector3(xPosition, yPosition, nextZPosition), Quaternion.identity) as GameObject).transform;
		SetNextZPositionAfterPlane(plane1);
		plane2 = (Instantiate(plane2Prefab, new Vector3(xPosition, yPosition, nextZPosition), Quaternion.identity) as GameObject).transform;
		SetNextZPositionAfterPlane(plane2);
		cloudInstances = new GameObject[cloudCount];
		nextCloudPosition = cloudInitialPosition;
		for (var i = 0; i < cloudCount; ++i) {
			cloudInstances[i] = Instantiate(cloudSystem, nextCloudPosition, Quaternion.identity) as GameObject;
			nextCloudPosition.z += cloudDistance;
			cloudInstances[i].particleSystem.Play();
		}
	}
	
	public virtual void Update () {
		RecyclePlane(plane1);
		RecyclePlane(plane2);
		RecycleClouds();
	}
	
	public virtual void RecyclePlane (Transform plane) {
		// The plane is treated as 10 units long per unit of z scale, centred on its position, so
		// this is its far edge; e.g. z 0 and scale 3 give 15.
		var planePositionMax = plane.position.z + plane.lossyScale.z * 5;
		var planeMax = new Vector3(xPosition, yPosition, planePositionMax);
		var planePositionMaxOnScreen = Camera.main.WorldToViewportPoint(planeMax);
		// Viewport y below 0 means even the far edge is under the bottom of the screen, so the
		// whole plane has been passed.
		if (planePositionMaxOnScreen.y < 0) {
			var planePosition = plane.position;
			planePosition.z = nextZPosition;
			plane.position = planePosition;
			SetNextZPositionAfterPlane(plane);
		}
	}
	
	public virtual void RecycleClouds () {
		foreach (var cloud in cloudInstances) {
			var cloudOnScreen = Camera.main.WorldToViewportPoint(cloud.transform.position);
			// The cloud's position must be 0.3 of the screen height below the bottom edge before
			// it is moved.
			if (cloudOnScreen.y < -0.3f) {
				cloud.transform.position = nextCloudPosition;
				nextCloudPosition.z += cloudDistance;
				if (player != null) {
					var distance = Vector3.Distance(player.position, Camera.main.transform.position);
					var left = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
					var right = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance));
					nextCloudPosition.x = Random.Range(left.x, right.x);
				}
				// Stop and Clear remove particles left from the old spot; Play starts emitting
				// again at the new one.
				cloud.particleSystem.Stop();
				cloud.particleSystem.Clear();
				cloud.particleSystem.Play();
			}
		}
	}
	
	public virtual void SetNextZPositionAfterPlane (Transform plane) {
		// The next plane's centre is one full length past this one's; e.g. z 0 and scale 3 give
		// 30, so spans -15..15 and 15..45 meet without a gap.
		nextZPosition = plane.position.z + plane.lossyScale.z * 10;
	}
}
