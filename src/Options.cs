/*
 * Holds player settings and stores them in PlayerPrefs under the four static keys, with booleans
 * written as 1 or 0. When a key is absent, Load uses these defaults: accelerometer off, sound on,
 * tutorial shown, and medium sensitivity.
 */
using UnityEngine;

[System.Serializable]
public class Options {

	/* What accelerometer is mapped to */	
	public bool useAccelerometer;
	public float accelerometerSensitivity;
	public bool isSoundOn;
	public bool showTutorial;
	
	public static string kOptionUseAccelerometer = "kOptionUseAccelerometer";
	public static string kOptionAccelerometerSensitivity = "kOptionAccelerometerSensitivity";
	public static string kOptionSoundOn = "kOptionSound";
	public static string kOptionShowTutorial = "kOptionShowTutorial";
	
	public void Save()
	{
		PlayerPrefs.SetInt( kOptionUseAccelerometer, IntForBool(useAccelerometer) );
		PlayerPrefs.SetFloat( kOptionAccelerometerSensitivity, accelerometerSensitivity );
		PlayerPrefs.SetInt( kOptionSoundOn, IntForBool(isSoundOn) );
		PlayerPrefs.SetInt( kOptionShowTutorial, IntForBool(showTutorial) );	
		PlayerPrefs.Save();	
	}
	
	public void Load()
	{
		useAccelerometer = BoolForInt( PlayerPrefs.GetInt( kOptionUseAccelerometer,0 ) );
		accelerometerSensitivity = PlayerPrefs.GetFloat( kOptionAccelerometerSensitivity, MediumSensitivity() );
		isSoundOn = BoolForInt( PlayerPrefs.GetInt( kOptionSoundOn, 1 ) );
		showTutorial = BoolForInt( PlayerPrefs.GetInt( kOptionShowTutorial, 1 ) );
	}
	
	/// <summary>
	/// Note the order: LowSensitivity returns the largest value, 0.3, and HighSensitivity returns
	/// 0.
	/// </summary>
	public float LowSensitivity() { return 0.3f; }
	public float MediumSensitivity() { return 0.15f; }
	public float HighSensitivity() { return 0f; }
	
	private int IntForBool( bool @bool ) { return @bool == true ? 1 : 0; }
	/// <summary>
	/// Any nonzero stored int reads back as true.
	/// </summary>
	private bool BoolForInt( int integer ) { return integer == 0 ? false : true; }
}
