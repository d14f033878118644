/*
 * Grants a login bonus when this component is enabled, based on how many hours have passed since
 * the last bonus, and shows the player's coin and gem totals. The totals live in a JSON save
 * string kept in PlayerPrefs, seeded from a bundled resource on first run. OnEnable loads that
 * save into static dictionaries, then the bonus check adds coins or gems to the in-memory totals
 * and writes the save back. It then reloads the save to refresh the text and progress bars.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class HKDailyBonusManager : MonoBehaviour
{
	private int Totalcoins;

	private int Totalgems;

	/// <summary>
	/// Static, so every instance of this component shares the parsed save; the "EgoCrushData" entry
	/// below it holds the counters.
	/// </summary>
	private static IDictionary EgoCrushIDictionaryRoot;

	private static string EgoCrushname;

	private static IDictionary EgoCrushDic;

	private float Musicval;

	private float Soundval;

	public EasyFontTextMesh coinsfont;

	public EasyFontTextMesh Gemsfont;

	public tk2dUIProgressBar Coinsbar;

	public tk2dUIProgressBar Gemsbar;

	public GameObject dailycheckWindow;

	public GameObject PinkCheck;

	public GameObject GreenCheck;

	public GameObject GoldCheck;

	public EasyFontTextMesh Username;

	private int levelnumber;

	private SingletonClass gameManager = SingletonClass.GetInstance();

	private static IDictionary levelnodic;

	/// <summary>
	/// Scales totals onto the progress bars, so 250000 coins fills the coin bar to 0.25.
	/// </summary>
	private float divideval = 1000000f;

	/// <summary>
	/// The save must be loaded first, because the bonus writes into EgoCrushDic and the totals;
	/// only then is the display refreshed.
	/// </summary>
	private void OnEnable()
	{
		GetDictionaryDetails();
		CheckForDailyBonus();
		dailybonus();
	}

	private void Update()
	{
	}

	/// <summary>
	/// The stored "Coins", "Gems" and "SoundVolume" values must be numeric strings, or the
	/// int.Parse or float.Parse calls throw; a missing key leaves the field at its previous value.
	/// </summary>
	public void GetDictionaryDetails()
	{
		if (PlayerPrefs.HasKey("ECDatabase"))
		{
			EgoCrushname = PlayerPrefs.GetString("ECDatabase");
		}
		else
		{
			TextAsset textAsset = Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;
			EgoCrushname = textAsset.text;
			PlayerPrefs.SetString("ECDatabase", EgoCrushname);
		}
		// The save must be a JSON object whose "EgoCrushData" entry is an object, or the indexing
		// below fails.
		EgoCrushIDictionaryRoot = (MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as IDictionary);
		EgoCrushDic = (EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary);
		if (EgoCrushDic["Coins"] != null)
		{
			Totalcoins = int.Parse((string)EgoCrushDic["Coins"]);
		}
		if (EgoCrushDic["Gems"] != null)
		{
			Totalgems = int.Parse((string)EgoCrushDic["Gems"]);
		}
		if (EgoCrushDic["SoundVolume"] != null)
		{
			Soundval = float.Parse((string)EgoCrushDic["SoundVolume"], CultureInfo.InvariantCulture);
		}
		if (EgoCrushDic["Coins"] != null)
		{
			Totalcoins = int.Parse((string)EgoCrushDic["Coins"]);
		}
	}

	/// <summary>
	/// Rereads the save so the display shows totals that already include any bonus just granted.
	/// </summary>
	private void dailybonus()
	{
		GetDictionaryDetails();
		float Coinsvalue = Totalcoins / divideval;
		float Gemsvalue = Totalgems / divideval;
		coinsfont.Text = string.Empty + Totalcoins + string.Empty;
		Gemsfont.Text = string.Empty + Totalgems + string.Empty;
		Coinsbar.Value = Coinsvalue;
		Gemsbar.Value = Gemsvalue;
	}

	/// <summary>
	/// Re-parsing the string just written replaces both static dictionaries with fresh objects
	/// matching the stored save.
	/// </summary>
	public void SaveDataBase(IDictionary newDictionary)
	{
		EgoCrushname = MiniJSONEgoCrush.Json.Serialize(newDictionary);
		PlayerPrefs.SetString("ECDatabase", EgoCrushname);
		PlayerPrefs.Save();
		EgoCrushIDictionaryRoot = (MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as IDictionary);
		EgoCrushDic = (EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary);
	}

	/// <summary>
	/// The stored date changes only when a bonus is given, so the hours are counted from the last
	/// bonus. Under 24 hours, or a clock set backwards, grants nothing.
	/// </summary>
	private void CheckForDailyBonus()
	{
		DateTime now = DateTime.Now;
		if (!PlayerPrefs.HasKey("LastPlayedDate"))
		{
			PlayerPrefs.SetString("LastPlayedDate", now.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetInt("DailyBonusCount", 1);
			GiveDailyBonusForCount(1);
			return;
		}
		// The date is written and read back in the invariant culture, so a change of the device's
		// language or region between sessions reads the same date.
		DateTime lastPlayedDate = DateTime.Parse(PlayerPrefs.GetString("LastPlayedDate"), CultureInfo.InvariantCulture);
		TimeSpan timeSpan = DateTime.Now - lastPlayedDate;
		// For example, 30 hours after the last bonus with a stored count of 3, the count becomes 4
		// and pays 500 coins.
		if (timeSpan.TotalHours >= 24.0 && timeSpan.TotalHours < 48.0)
		{
			int dailyBonusCount = PlayerPrefs.GetInt("DailyBonusCount");
			dailyBonusCount++;
			PlayerPrefs.SetInt("DailyBonusCount", dailyBonusCount);
			PlayerPrefs.SetString("LastPlayedDate", now.ToString(CultureInfo.InvariantCulture));
			GiveDailyBonusForCount(dailyBonusCount);
			// After the tenth day the stored count becomes 0, so the next consecutive day
			// increments it to 1 and the cycle restarts.
			if (dailyBonusCount == 10)
			{
				PlayerPrefs.SetInt("DailyBonusCount", 0);
			}
		}
		else if (timeSpan.TotalHours >= 48.0)
		{
			// A gap of 48 hours or more restarts the streak at day one.
			PlayerPrefs.SetInt("DailyBonusCount", 1);
			GiveDailyBonusForCount(1);
			PlayerPrefs.SetString("LastPlayedDate", now.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Counts outside 1 to 10 grant nothing; each granted day shows one of the three check objects
	/// in turn.
	/// </summary>
	private void GiveDailyBonusForCount(int inCurrentDailyBonusCount)
	{
		if (inCurrentDailyBonusCount == 1)
		{
			gameManager.isPinkCheck = true;
			PinkCheck.SetActive(true);
			GreenCheck.SetActive(false);
			GoldCheck.SetActive(false);
			saveDailyBonus(200, "Coin");
		}
		else if (inCurrentDailyBonusCount == 2)
		{
			gameManager.isYellowCheck = true;
			PinkCheck.SetActive(false);
			GreenCheck.SetActive(true);
			GoldCheck.SetActive(false);
			saveDailyBonus(300, "Coin");
		}
		else if (inCurrentDailyBonusCount == 3)
		{
			gameManager.isGreenCheck = true;
			PinkCheck.SetActive(false);
			GreenCheck.SetActive(false);
			GoldCheck.SetActive(true);
			saveDailyBonus(400, "Coin");
		}
		else if (inCurrentDailyBonusCount == 4)
		{
			PinkCheck.SetActive(true);
			GreenCheck.SetActive(false);
			GoldCheck.SetActive(false);
			saveDailyBonus(500, "Coin");
		}
		else if (inCurrentDailyBonusCount == 5)
		{
			PinkCheck.SetActive(false);
			GreenCheck.SetActive(true);
			GoldCheck.SetActive(false);
			saveDailyBonus(5, "Gem");
		}
		else if (inCurrentDailyBonusCount == 6)
		{
			PinkCheck.SetActive(false);
			GreenCheck.SetActive(false);
			GoldCheck.SetActive(true);
			saveDailyBonus(600, "Coin");
		}
		else if (inCurrentDailyBonusCount == 7)
		{
			PinkCheck.SetActive(true);
			GreenCheck.SetActive(false);
			GoldCheck.SetActive(false);
			saveDailyBonus(700, "Coin");
		}
		else if (inCurrentDailyBonusCount == 8)
		{
			PinkCheck.SetActive(false);
			GreenCheck.SetActive(true);
			GoldCheck.SetActive(false);
			saveDailyBonus(800, "Coin");
		}
		else if (inCurrentDailyBonusCount == 9)
		{
			PinkCheck.SetActive(false);
			GreenCheck.SetActive(false);
			GoldCheck.SetActive(true);
			saveDailyBonus(900, "Coin");
		}
		else if (inCurrentDailyBonusCount == 10)
		{
			// Day ten leaves the check objects as they were.
			saveDailyBonus(10, "Gem");
		}
	}

	/// <summary>
	/// Any bonusType other than "Gem" or "Coin" adds nothing, but the save is still written.
	/// </summary>
	private void saveDailyBonus(int bonusValue, string bonusType)
	{
		if (bonusType.Equals("Gem"))
		{
			Totalgems += bonusValue;
			gameManager.dailybonusgems = bonusValue;
			EgoCrushDic["Gems"] = string.Empty + Totalgems;
			dailycheckWindow.SetActive(true);
			gameManager.dailycheckactive = true;
		}
		else if (bonusType.Equals("Coin"))
		{
			Totalcoins += bonusValue;
			gameManager.dailybonuscoins = bonusValue;
			EgoCrushDic["Coins"] = string.Empty + Totalcoins;
			dailycheckWindow.SetActive(true);
			gameManager.dailycheckactive = true;
		}
		// The root is saved, not EgoCrushDic, because the counters are nested inside it.
		SaveDataBase(EgoCrushIDictionaryRoot);
	}
}
