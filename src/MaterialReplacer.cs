/*
 * Swaps the material on a set of mesh renderers and can put the saved ones back. The first replace
 * records each renderer's material in array order so that ApplyOriginalMaterials can restore them
 * by index. ApplyMaterialToAllRenderers makes the new material the saved original.
 */
using UnityEngine;

[System.Serializable]
public class MaterialReplacer : MonoBehaviour
{
	public MeshRenderer[] meshRenderers;
	private Material[] originalMaterials;
	
	public void ApplyMaterialToAllRenderers( Material material )
	{
		foreach ( MeshRenderer renderer in meshRenderers )
		{
			renderer.material = material;
		}
		
		// save the new originals material
		originalMaterials = null;
		SaveOriginalMaterials();
	}
	
	private void SaveOriginalMaterials()
	{
		// Takes the snapshot only once, so repeated replaces keep the first set.
		if ( originalMaterials == null )
		{
			originalMaterials = new Material[meshRenderers.Length];
			int i = 0;
			foreach ( MeshRenderer meshRenderer in meshRenderers )
			{
				originalMaterials[i] = meshRenderer.material;
				i++;
			}
		}
	}
	
	public void ReplaceOriginalMaterials( Material newMaterial )
	{
		SaveOriginalMaterials();
		foreach ( MeshRenderer meshRenderer in meshRenderers )
		{
			meshRenderer.material = newMaterial;
		}
	}
	
	public void ApplyOriginalMaterials()
	{
		// apply saved originals
		int i = 0;
		foreach ( MeshRenderer meshRenderer in meshRenderers )
		{
			meshRenderer.material = originalMaterials[i];
			i++;
		}
	}
}
