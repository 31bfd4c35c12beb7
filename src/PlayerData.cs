/*
 * Keeps distance records and the aircraft list, saved as XML to PlayerData.bin in the persistent
 * data path. AddDistance updates the totals and saves at once. Load reads the file into a
 * temporary instance and copies its values onto this one, so the existing aircrafts array and its
 * prefab links are kept. Load logs IO and XML errors and stops without throwing.
 */
using System;
using System.IO;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRootAttribute("PlayerData")]
[System.Serializable]
public class PlayerData 
{
	public long totalDistanceTravelled;
	public long bestDistance;
	public int currentAircraftIndex;
	public Aircraft[] aircrafts;
	
	public DistanceMetrics AddDistance( long newDistance )
	{
		// Example: with bestDistance 500, a newDistance of 800 adds 800 to the total, sets best to
		// 800 and returns BestDistance. A newDistance of 500 only adds to the total and returns
		// None.
		DistanceMetrics metrics = DistanceMetrics.None;
		totalDistanceTravelled += newDistance;
		if ( newDistance > bestDistance )
		{
			bestDistance = newDistance;
			metrics = DistanceMetrics.BestDistance;
		}
		Save();
		return metrics;
	}
	
	public void Load()
	{
		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
			using Stream stream = new FileStream( PlayerDataFilePath(), FileMode.Open);
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// A null resolver stops the reader from fetching external resources the file refers
			// to.
			readerSettings.XmlResolver = null;
			PlayerData loadedPlayerData = serializer.Deserialize(XmlReader.Create(stream, readerSettings)) as PlayerData;
			Debug.Log(loadedPlayerData);
			totalDistanceTravelled = loadedPlayerData.totalDistanceTravelled;
			currentAircraftIndex = loadedPlayerData.currentAircraftIndex;
			bestDistance = loadedPlayerData.bestDistance; 
			
			// Matches entries by index, so the saved order must follow the order of aircrafts
			// here.
			for ( int i = 0 ; i < loadedPlayerData.aircrafts.Length ; i++ )
			{
				Aircraft currentPlanesProperties = aircrafts[i];
				Aircraft serializedPlanesProperties = loadedPlayerData.aircrafts[i];
				serializedPlanesProperties.CopySerializedValuesTo(currentPlanesProperties);
			}
		}
		catch( IOException ioException )
		{
			Debug.Log("Unable to load player's data: " + ioException);
		}
		catch( InvalidOperationException invalidOperationException )
		{
			Debug.Log("Unable to load player's data: " + invalidOperationException);
		}
	}
	
	public void Save()
	{
		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
			using Stream stream = new FileStream( PlayerDataFilePath(), FileMode.Create);
			serializer.Serialize( stream, this );
		}
		catch( IOException ioException )
		{
			Debug.Log("Unable to save player's data: " + ioException);
		}
	}
	
	public override string ToString()
	{
		string aircraftsString = String.Empty;
		foreach ( Aircraft aircraft in aircrafts )
		{
			aircraftsString += aircraft + "\n";
		}
		return String.Format("best {0} totalDistanceTravelled {1} currentAircraftIndex {2} aircrafts:\n{3}",bestDistance,totalDistanceTravelled,currentAircraftIndex,aircraftsString);
	}
	
	private string PlayerDataFilePath()
	{
		string playerDataFilePath = Path.Combine(Application.persistentDataPath, "PlayerData.bin");
		Debug.Log("Path: " + playerDataFilePath);
		return playerDataFilePath;
	}
}
