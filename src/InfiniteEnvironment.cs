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
	
	public UnityEngine.Vector3 cloudInitialPosition;
	
	public float cloudDistance		= 25;
	private UnityEngine.Vector3 nextCloudPosition;
	
	private Transform player;
	
	public virtual void Start () {
		var _e_0 = GameObject.FindGameObjectWithTag("Player") != null;
		if (_e_0) {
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
			// Clouds start cloudDistance apart along z; e.g. 3 clouds at z 0, 25, 50 leave the
			// next slot at 75.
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
		var planePositionMax = plane.position.z + plane.lossyScale.z * 5;
		var planeMax = new Vector3(xPosition, yPosition, planePositionMax);
		var planePositionMaxOnScreen = Camera.main.WorldToViewportPoint(planeMax);
		var _e_0 = (planePositionMaxOnScreen.y >= 0) == false;
		if (_e_0) {
			var planePosition = plane.position;
			planePosition.z = nextZPosition;
			plane.position = planePosition;
			SetNextZPositionAfterPlane(plane);
		}
	}
	
	public virtual void RecycleClouds () {
		var _e_0 = (cloudInstances as GameObject[]);
		for (int _i_0 = 0; _i_0 < _e_0.Length; ++_i_0) {
			var cloud = _e_0[_i_0];
			var cloudOnScreen = Camera.main.WorldToViewportPoint(cloud.transform.position);
			// -0.3 lets a cloud sink 30% of the viewport below the bottom edge before moving it,
			// so it does not vanish while still visible.
			var _e_1 = (cloudOnScreen.y >= -0.3f) == false;
			if (_e_1) {
				cloud.transform.position = nextCloudPosition;
				nextCloudPosition.z += cloudDistance;
				var _e_2 = player != null;
				if (_e_2) {
					var distance = Vector3.Distance(player.position, Camera.main.transform.position);
					var a = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
					var b = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance));
					// Without a Player the cloud keeps the last x chosen, or the initial x.
					nextCloudPosition.x = Random.Range(a.x, b.x);
				}
				// Clear removes the particles left from the old spot so none trail across the
				// jump.
				cloud.particleSystem.Stop();
				cloud.particleSystem.Clear();
				cloud.particleSystem.Play();
			}
		}
	}
	
	public virtual void SetNextZPositionAfterPlane (Transform plane) {
		// Ten times the z scale is the length of a default Unity plane, so the next plane starts
		// at this plane's far end.
		nextZPosition = plane.position.z + plane.lossyScale.z * 10;
	}
	public virtual void Main () {}
}
