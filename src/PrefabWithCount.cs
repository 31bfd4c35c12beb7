/*
 * Pairs a prefab with a count, serializable for the Inspector.
 */
using UnityEngine;

[System.Serializable]
internal class PrefabWithCount {
	public GameObject prefab;
	public int count;
}
