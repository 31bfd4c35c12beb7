/*
 * Spins this object about its local z axis at degreesPerSecond, default 720.
 */
using UnityEngine;

[System.Serializable]
public class Propeller : MonoBehaviour
{
	public float degreesPerSecond; 
	public Propeller()
	{
		degreesPerSecond = 720;
	}
	
	public void Update()
	{	
		transform.Rotate (0,0,degreesPerSecond * Time.deltaTime);
	}
}
