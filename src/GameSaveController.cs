/*
 * Moves GameData's saved fields through PlayerPrefs with small typed helpers. GameDataSave stores
 * every field and then calls PlayerPrefs.Save. GameDataRead loads the same keys and parses each
 * text form leniently, so a missing, short or unparsable entry falls back to a new player's value
 * instead of throwing. Fixed-size arrays are filled in place, and the tutorial, ramen and guest
 * lists are cleared and refilled. Code that holds these same objects therefore sees the loaded
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Saves GameData's player progress in PlayerPrefs, one key per field named after it (arrays and
/// lists comma-joined, bools 0/1, PowerTime as ticks), and reads it back; a missing key gives a new
/// player's value, so an empty save reads as a new player. The map's one-time panel requests
/// (AchievementPanelFlag, MaterialPanelFlag) pass from one scene to the next and are not saved.
/// </summary>
public class GameSaveController
{
	public void GameDataSave()
	{
		SetBool("SoundFlag", GameData.SoundFlag);
		SetBool("MusicFlag", GameData.MusicFlag);
		PlayerPrefs.SetInt("LanguageIndex", GameData.LanguageIndex);
		PlayerPrefs.SetInt("CashCount", GameData.CashCount);
		PlayerPrefs.SetInt("CoinCount", GameData.CoinCount);
		PlayerPrefs.SetInt("PowerCount", GameData.PowerCount);
		// PowerTime is stored as text because PlayerPrefs has no 64-bit integer setter, and the
		// tick count does not fit in an int.
		PlayerPrefs.SetString("PowerTime", GameData.PowerTime.Ticks.ToString());
		PlayerPrefs.SetInt("HaveStar", GameData.HaveStar);
		PlayerPrefs.SetInt("TotalStarCount", GameData.TotalStarCount);
		SetList("LevelStars", GameData.LevelStars);
		PlayerPrefs.SetInt("LastLevelIndex", GameData.LastLevelIndex);
		PlayerPrefs.SetInt("LevelIndex", GameData.LevelIndex);
		PlayerPrefs.SetInt("AchievementCount", GameData.AchievementCount);
		PlayerPrefs.SetInt("UpgradeMatCount", GameData.UpgradeMatCount);
		SetBool("LockClickFlag", GameData.LockClickFlag);
		SetList("TutorialText", GameData.TutorialText);
		SetList("UpgradeRamen", GameData.UpgradeRamen);
		// Flags are written as 1 or 0 so that GetBools, which accepts only "1", reads them back.
		SetList("UpgradeRamenFlag", Bits(GameData.UpgradeRamenFlag));
		SetList("ClaimRamenFlag", Bits(GameData.ClaimRamenFlag));
		// string.Join writes a null slot as an empty part, e.g. ["A", null] becomes "A,".
		// GameDataRead turns empty parts back into null.
		SetList("UpgradeDrink", GameData.UpgradeDrink);
		SetList("UpgradeDrinkFlag", Bits(GameData.UpgradeDrinkFlag));
		SetList("ClaimDrinkFlag", Bits(GameData.ClaimDrinkFlag));
		SetList("UpgradeCustomer", GameData.UpgradeCustomer);
		SetList("UpgradeCustomerFlag", Bits(GameData.UpgradeCustomerFlag));
		SetList("ClaimCustomerFlag", Bits(GameData.ClaimCustomerFlag));
		SetList("KitchenUpgrade", GameData.KitchenUpgrade);
		SetList("MaterialUpgradeList", GameData.MaterialUpgradeList);
		PlayerPrefs.Save();
	}

	public void GameDataRead()
	{
		GameData.SoundFlag = GetBool("SoundFlag", true);
		GameData.MusicFlag = GetBool("MusicFlag", true);
		GameData.LanguageIndex = PlayerPrefs.GetInt("LanguageIndex", 0);
		GameData.CashCount = PlayerPrefs.GetInt("CashCount", 0);
		GameData.CoinCount = PlayerPrefs.GetInt("CoinCount", 0);
		GameData.PowerCount = PlayerPrefs.GetInt("PowerCount", 24);
		long ticks;
		// A missing or unparsable tick count starts the power clock now.
		GameData.PowerTime = long.TryParse(PlayerPrefs.GetString("PowerTime", ""), out ticks) ? new DateTime(ticks) : DateTime.Now;
		GameData.HaveStar = PlayerPrefs.GetInt("HaveStar", 0);
		GameData.TotalStarCount = PlayerPrefs.GetInt("TotalStarCount", 0);
		GetInts("LevelStars", GameData.LevelStars);
		GameData.LastLevelIndex = PlayerPrefs.GetInt("LastLevelIndex", 1);
		GameData.LevelIndex = PlayerPrefs.GetInt("LevelIndex", 0);
		GameData.AchievementCount = PlayerPrefs.GetInt("AchievementCount", 0);
		GameData.UpgradeMatCount = PlayerPrefs.GetInt("UpgradeMatCount", 0);
		GameData.LockClickFlag = GetBool("LockClickFlag", false);
		GameData.TutorialText.Clear();
		GameData.TutorialText.AddRange(Parts("TutorialText"));
		GameData.UpgradeRamen.Clear();
		GameData.UpgradeRamen.AddRange(Parts("UpgradeRamen"));
		GetBools("UpgradeRamenFlag", GameData.UpgradeRamenFlag);
		GetBools("ClaimRamenFlag", GameData.ClaimRamenFlag);
		string[] drinks = Parts("UpgradeDrink");
		// All 15 slots are refilled, and a missing or empty part becomes null, which keeps the
		// array size that NewDrinkView searches.
		for (int i = 0; i < GameData.UpgradeDrink.Length; i++)
			GameData.UpgradeDrink[i] = i < drinks.Length && drinks[i].Length > 0 ? drinks[i] : null;
		GetBools("UpgradeDrinkFlag", GameData.UpgradeDrinkFlag);
		GetBools("ClaimDrinkFlag", GameData.ClaimDrinkFlag);
		GameData.UpgradeCustomer.Clear();
		foreach (string s in Parts("UpgradeCustomer"))
		{
			int n;
			// Parts that are not numbers are dropped rather than stored as 0.
			if (int.TryParse(s, out n)) GameData.UpgradeCustomer.Add(n);
		}
		GetBools("UpgradeCustomerFlag", GameData.UpgradeCustomerFlag);
		GetBools("ClaimCustomerFlag", GameData.ClaimCustomerFlag);
		GetInts("KitchenUpgrade", GameData.KitchenUpgrade);
		GetInts("MaterialUpgradeList", GameData.MaterialUpgradeList);
	}

	static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	/// <summary>
	/// The default is turned into 1 or 0, so a missing key returns it unchanged.
	/// </summary>
	static bool GetBool(string key, bool value) { return PlayerPrefs.GetInt(key, value ? 1 : 0) != 0; }
	static IEnumerable<int> Bits(bool[] flags) { return flags.Select(b => b ? 1 : 0); }
	/// <summary>
	/// Each item is joined through its ToString; the readers split on the same comma.
	/// </summary>
	static void SetList<T>(string key, IEnumerable<T> items) { PlayerPrefs.SetString(key, string.Join(",", items)); }

	static string[] Parts(string key)
	{
		string value = PlayerPrefs.GetString(key, "");
		// Splitting an empty string would give one empty part. Returning an empty array lets an
		// empty saved list read back as empty.
		return value.Length == 0 ? new string[0] : value.Split(',');
	}

	// Arrays keep their size: entries beyond the saved ones get the new player's 0 / false.
	static void GetInts(string key, int[] values)
	{
		string[] p = Parts(key);
		for (int i = 0; i < values.Length; i++)
		{
			int n;
			// The saved "2,3" read into LevelStars sets levels 1 and 2 to 2 and 3, and every other
			// level to 0.
			values[i] = i < p.Length && int.TryParse(p[i], out n) ? n : 0;
		}
	}

	static void GetBools(string key, bool[] flags)
	{
		string[] p = Parts(key);
		// Only the part "1" reads as true; any other text, or a missing part, gives false.
		for (int i = 0; i < flags.Length; i++) flags[i] = i < p.Length && p[i] == "1";
	}
}
