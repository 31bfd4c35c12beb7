/*
 * Holds one aircraft's purchase state and colour. CopySerializedValuesTo copies every
 * XML-serialized field onto another instance. The prefab reference is left out of XML and is not
 * copied.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class Aircraft 
{
	public string name;
	public int scoreBonus;
	public int cost;
	public bool isPurchased;
	public AircraftColor currentColor;

	[XmlIgnoreAttribute]
	public GameObject prefab; 

	/// <summary>
	/// Leaves prefab on the target untouched, so a scene-set prefab link survives loading saved
	/// values.
	/// </summary>
	public void CopySerializedValuesTo( Aircraft other )
	{
		other.name = name;
		other.scoreBonus = scoreBonus;
		other.cost = cost;
		other.isPurchased = isPurchased;
		other.currentColor = currentColor;
	}
	
	public override string ToString()
	{		
		return String.Format("name {0} scoreBonus {1} cost {2} isPurchased {3} currentColor {4}",name,scoreBonus,cost,isPurchased,currentColor);
	}
}
