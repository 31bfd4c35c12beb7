/*
 * Pairs an aircraft colour with its material, serializable for the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ColorMaterial {
	public AircraftColor color;
	public Material material;
}
