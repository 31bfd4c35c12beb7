/*
 * Defines per-level cost and duration tables for three powers and tracks the player's current
 * level of each, plus two one-time unlocks. PowerDurations looks up durations in its tables using
 * the stored levels. Every setter writes all five values to PlayerPrefs at once. Load must run
 * before the getters reflect saved progress.
 */
using UnityEngine;

[System.Serializable]
public class CostDuration 
{
	public int cost;
	public float duration;
}

[System.Serializable]
public class LevelCostDurationMapping 
{	
	public CostDuration level0;
	public CostDuration level1;
	public CostDuration level2;
	public CostDuration level3;
	public CostDuration level4;
	public CostDuration level5;

	/// <summary>
	/// Returns 0 for a level that matches none of the six cases.
	/// </summary>
	public float DurationForLevel( PowerLevel powerLevel )
	{
		float durationForLevel = 0;
		switch ( powerLevel )
		{
			case PowerLevel.Level0 : durationForLevel = level0.duration;
											break;
			case PowerLevel.Level1 : durationForLevel = level1.duration;
											break;
			case PowerLevel.Level2 : durationForLevel = level2.duration;
											break;
			case PowerLevel.Level3 : durationForLevel = level3.duration;
											break;
			case PowerLevel.Level4 : durationForLevel = level4.duration;
											break;
			case PowerLevel.Level5 : durationForLevel = level5.duration;
											break;
		}
		return durationForLevel;
	}
	
	public int CostForLevel( PowerLevel powerLevel )
	{
		// An unlisted level costs 0.
		int costForLevel = 0;
		switch ( powerLevel )
		{
			case PowerLevel.Level0 : costForLevel = level0.cost;
											break;
			case PowerLevel.Level1 : costForLevel = level1.cost;
											break;
			case PowerLevel.Level2 : costForLevel = level2.cost;
											break;
			case PowerLevel.Level3 : costForLevel = level3.cost;
											break;
			case PowerLevel.Level4 : costForLevel = level4.cost;
											break;
			case PowerLevel.Level5 : costForLevel = level5.cost;
											break;
		}
		return costForLevel;
	}	
}

[System.Serializable]
public class PowerDurations 
{
	/// <summary>
	/// Levels and flags are private, so they change only through the AndSave setters, which persist
	/// them.
	/// </summary>
	private PowerLevel boostLevel;
	private PowerLevel coinMagnetLevel;
	private PowerLevel invincibleLevel;
	
	private bool invincibleBoost;
	/// <summary>
	/// Unlike the flags, this cost is public and is not written by Save.
	/// </summary>
	public int invincibleBoostGemCost;
	private bool coinDoubler;
	
	public LevelCostDurationMapping boostCostDuration;
	public LevelCostDurationMapping coinMagnetCostDuration;
	public LevelCostDurationMapping invincibleCostDuration;
	
	public static string kBoostLevelKey = "BoostLevel";
	public static string kCoinMagnetLevelKey = "CoinMagnetLevel";
	public static string kInvincibleLevelKey = "InvincibleLevel";
	public static string kInvBoostKey = "invincibleBoost";
	public static string kCoinDoublerKey = "CoinDoubler";
	
	/// <summary>
	/// Each getter combines a stored level with its table. For example, boostLevel Level2 returns
	/// boostCostDuration.level2.duration.
	/// </summary>
	public float GetCurrentBoostDuration() { return boostCostDuration.DurationForLevel( boostLevel ); }
	public float GetCurrentCoinMagnetDuration() { return coinMagnetCostDuration.DurationForLevel( coinMagnetLevel ); }
	public float GetCurrentInvincibleDuration() { return invincibleCostDuration.DurationForLevel( invincibleLevel ); }
	
	public PowerLevel GetBoostLevel() { return boostLevel; }
	public PowerLevel GetCoinMagnetLevel() { return coinMagnetLevel; }
	public PowerLevel GetInvincibleLevel() { return invincibleLevel; }
	public bool HasInvincibleBoost() { return invincibleBoost; }
	public bool HasCoinDoubler() { return coinDoubler; }
	
	/// <summary>
	/// Each setter saves all five values, not only the one it changes.
	/// </summary>
	public void SetBoostLevelAndSave( PowerLevel newBoostLevel ) { boostLevel = newBoostLevel; Save(); }
	public void SetCoinMagnetLevelAndSave( PowerLevel newMagnetLevel ) { coinMagnetLevel = newMagnetLevel; Save(); }
	public void SetInvincibleLevelAndSave( PowerLevel newLevel ) { invincibleLevel = newLevel; Save(); }
	/// <summary>
	/// These unlocks can only be turned on here.
	/// </summary>
	public void ActivateInvincibleBoostAndSave() { invincibleBoost = true; Save(); }
	public void ActivateCoinDoublerAndSave() { coinDoubler = true; Save(); }
	
	private void Save()
	{
		PlayerPrefs.SetInt(kBoostLevelKey,(int)boostLevel);
		PlayerPrefs.SetInt(kCoinMagnetLevelKey,(int)coinMagnetLevel);
		PlayerPrefs.SetInt(kInvincibleLevelKey,(int)invincibleLevel);
		PlayerPrefs.SetInt(kInvBoostKey,IntForBool(invincibleBoost));
		PlayerPrefs.SetInt(kCoinDoublerKey,IntForBool(coinDoubler));
		PlayerPrefs.Save();
	}
	
	public void Load()
	{
		// A missing key gives Level0 or false. A stored int is cast straight back to PowerLevel.
		boostLevel = (PowerLevel)PlayerPrefs.GetInt(kBoostLevelKey,(int)PowerLevel.Level0);
		coinMagnetLevel = (PowerLevel)PlayerPrefs.GetInt(kCoinMagnetLevelKey,(int)PowerLevel.Level0);
		invincibleLevel = (PowerLevel)PlayerPrefs.GetInt(kInvincibleLevelKey,(int)PowerLevel.Level0);
		invincibleBoost = BoolForInt(PlayerPrefs.GetInt(kInvBoostKey,0));
		coinDoubler = BoolForInt(PlayerPrefs.GetInt(kCoinDoublerKey,0));
	}
	
	private int IntForBool( bool @bool ) { return @bool == true ? 1 : 0; }
	private bool BoolForInt( int integer ) { return integer == 0 ? false : true; }
}
