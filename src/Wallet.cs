/*
 * Holds coin and gem balances, stored in PlayerPrefs under the Coins and Gems keys. Each change is
 * saved at once, and a spend succeeds only when the balance covers the amount.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Wallet
{
	public static string kCoinsKey = "Coins";
	public static string kGemsKey = "Gems";
	
	private int coins;
	private int gems;
	
	/// <summary>
	/// Example: with 50 coins, spending 80 returns InsufficientBalance and changes nothing, while
	/// spending 50 leaves 0 and returns Successful.
	/// </summary>
	public TransactionStatus SpendCoins( int coinsToSpend )
	{
		TransactionStatus status = TransactionStatus.InsufficientBalance;
		if ( coinsToSpend <= coins )
		{
			coins -= coinsToSpend;
			Save();
			status = TransactionStatus.Successful;
		}
		return status;
	}
	
	public TransactionStatus SpendGems( int gemsToSpend )
	{
		TransactionStatus status = TransactionStatus.InsufficientBalance;
		if ( gemsToSpend <= gems )
		{
			gems -= gemsToSpend;
			Save();
			status = TransactionStatus.Successful;
		}
		return status;
	}
	
	public void AddCoinsAndSave( int increment )
	{
		coins += increment;
		Save();
	}
	
	public void AddGemsAndSave( int increment )
	{
		gems += increment;
		Save();
	}
	
	public int GetCoins() { return coins; }
	public int GetGems() { return gems; }
	
	/// <summary>
	/// The defaults apply only when a key has never been saved.
	/// </summary>
	public void Load( int defaultCoins, int defaultGems )
	{
		coins = PlayerPrefs.GetInt( kCoinsKey, defaultCoins );
		gems = PlayerPrefs.GetInt( kGemsKey, defaultGems );
		Debug.Log(String.Format("Loaded {0} coins {1} gems",coins,gems));
	}
	
	public void Save()
	{
		PlayerPrefs.SetInt( kCoinsKey , coins );
		PlayerPrefs.SetInt( kGemsKey, gems );
		PlayerPrefs.Save();
	}
}
