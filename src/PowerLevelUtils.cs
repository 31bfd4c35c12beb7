/*
 * Steps a power level up by one, stopping at Level5.
 */
using UnityEngine;

[System.Serializable]
public class PowerLevelUtils
{
	/// <summary>
	/// Example: Level2 gives Level3 and Level5 gives Level5. A value matching no case falls back to
	/// Level0.
	/// </summary>
	public static PowerLevel NextPowerLevelAfter( PowerLevel currentPowerLevel )
	{
		PowerLevel newPowerLevel = PowerLevel.Level0;
		switch ( currentPowerLevel )
		{
			case PowerLevel.Level0 : newPowerLevel = PowerLevel.Level1;
											break;
			case PowerLevel.Level1 : newPowerLevel = PowerLevel.Level2;
											break;
			case PowerLevel.Level2 : newPowerLevel = PowerLevel.Level3;
											break;
			case PowerLevel.Level3 : newPowerLevel = PowerLevel.Level4;
											break;
			case PowerLevel.Level4 : newPowerLevel = PowerLevel.Level5;
											break;
			case PowerLevel.Level5 : newPowerLevel = PowerLevel.Level5;
											break;
		}
		return newPowerLevel;
	}
}
