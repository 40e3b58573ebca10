/*
 * Holds the player's saved progress (rebirth count, diamonds, pickaxe level, fifteen automated
 * tools, bought accessories, player level and experience), loading each value from StorageManager
 * by the string keys below and writing it back after it changes. Start loads every value before
 * refreshing any text, because the DPS text iterates the tools array that LoadAutomateTools
 * builds. Purchases check the diamond balance, subtract the price, refresh the UI, play a sound,
 * save the changed item and send an analytics event. Rebirth resets all other progress but keeps
 * and raises the rebirth count, and each rebirth adds 10% to both DPC and DPS.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DataManager : MonoBehaviour
{

	/// <summary>
	/// Storage keys for the single values; tool levels and decoration flags are stored under their
	/// own names instead.
	/// </summary>
	public const string REBORN_COUNT = "Reborn Count";
	public const string DIAMOND_COUNT = "Diamond Count";
	public const string PICKAXE_LEVEL = "PickAxe Level";
	public const string PLAYER_SKIN = "Player Skin";
	public const string LEVEL_CURRENT = "Current Level";
	public const string CURRENT_EXPERIENCE = "Current Experience";

	//ref
	public Flash flash;
	public GuiController guiController;
	public AudioSource audioSource;
	public AudioClip chachingClip;
	public AudioClip rebornClip;
	public AudioClip levelupClip;
	public StorageManager storage;
	public GAManager gaManager;
	public SkinnedMeshRenderer playerSkin;
	public Texture skinDefault;
	public QuestManager questManager;

	//reborn
	public ListItem rebornItem;
	public Text rebornText;
	long reborn;
	public Text statsText;

	//diamond
	long diamond;
	public Text diamondText;

	//pick axe
	long pickAxeLv;
	public ListItem pickAxeItem;
	/// <summary>
	/// Filled by LoadAutomateTools with fifteen tools in a fixed order and null until then, so
	/// anything that iterates it must run after loading.
	/// </summary>
	AutomateTool[] tools;

	//tools
	public ListItem eWoodItem;
	public Transform eWoodModel;

	public ListItem eStoneItem;
	public Transform eStoneModel;

	public ListItem eIronItem;
	public Transform eIronModel;

	public ListItem eGoldItem;
	public Transform eGoldModel;

	public ListItem eDiamondItem;
	public Transform eDiamondModel;

	//

	public ListItem tWoodItem;
	public Transform tWoodModel;

	public ListItem tStoneItem;
	public Transform tStoneModel;

	public ListItem tIronItem;
	public Transform tIronModel;

	public ListItem tGoldItem;
	public Transform tGoldModel;

	public ListItem tDiamondItem;
	public Transform tDiamondModel;

	//

	public ListItem rWoodItem;
	public Transform rWoodModel;

	public ListItem rStoneItem;
	public Transform rStoneModel;

	public ListItem rIronItem;
	public Transform rIronModel;

	public ListItem rGoldItem;
	public Transform rGoldModel;

	public ListItem rDiamondItem;
	public Transform rDiamondModel;

	/// <summary>
	/// Rebirth threshold: 6,000,000,000 * 1000 = 6,000,000,000,000 diamonds.
	/// </summary>
	long rebornCost = 6000000000L * 1000L; 

	//skins
	public Accessory[] accessories;
	/// <summary>
	/// Index into accessories for the accessory currently browsed; NextAccessory and
	/// PreviousAccessory move it, and Start sets it to 0.
	/// </summary>
	int accessoryIndex;

	//level
	long level;
	long expr;
	public Text levelText;
	public Image exprProgress;
	/// <summary>
	/// Full width of the experience bar in UI units, reached when expr equals the current level's
	/// maximum.
	/// </summary>
	long maxProgress = 1000L + 10L;

	void Start() 
	{
		gaManager.StartGameView();
		ResetAccessoryIndex();
		LoadReborn();
		LoadDiamond();
		LoadPickAxe();
		LoadAutomateTools();
		LoadAccessories();
		LoadLevel();
		LoadExperience();
		UpdateRebornText();
		UpdateDiamondCounterUI();
		UpdatePickAxeUIItem();
		UpdateDpsDpcText();
		UpdateLevelText();
		UpdateExperienceProgess();
	}

	public void PlayChaChingSound()
	{
		audioSource.PlayOneShot(chachingClip);
	}

	//reset

	public void ResetGame()
	{
		// Unlike DelayedReborn, a full reset also zeroes and saves the rebirth count, which
		// removes the DPC and DPS bonus.
		reborn = 0L;
		SaveReborn();
		ResetAutomateTools();
		ResetPickAxe();
		ResetDiamond();
		ResetAccessories();
		ResetLevel();
		ResetExperience();
		UpdateRebornText();
		UpdateDiamondCounterUI();
		UpdatePickAxeUIItem();
		UpdateDpsDpcText();
		UpdateLevelText();
		UpdateExperienceProgess();
	}


	//reborn

	public long RebornCount()
	{
		return reborn;
	}

	public void LoadReborn()
	{
		reborn = storage.LoadLong(REBORN_COUNT);
	}

	public void SaveReborn()
	{
		storage.SaveLong(REBORN_COUNT, reborn);
	}

	public void Reborn()
	{
		// A balance exactly equal to rebornCost is enough. No price is subtracted here because
		// DelayedReborn sets the balance to zero anyway.
		if (rebornCost > diamond)
		{
			//not enough diamond
			print("Not enough diamonds");
			return;
		}

		print("Reborn");

		// The count is raised and saved before the resets, so the refreshed texts and DPC/DPS
		// values already include the new bonus.
		reborn++;
		SaveReborn();

		PlayChaChingSound();
		guiController.HideShopPanel();

		audioSource.PlayOneShot(rebornClip);
		flash.StartFlash();

		// Runs immediately within this call, resetting all other progress and refreshing every
		// text.
		DelayedReborn();
	
		//GA
		gaManager.SendRebornEvent(reborn);

		//reset quests
		questManager.ResetAllQuests();
	}

	/// <summary>
	/// Resets each kind of progress except the rebirth count and saves each reset value, then
	/// refreshes every text so the UI matches the zeroed state.
	/// </summary>
	public void DelayedReborn()
	{
		ResetAutomateTools();
		ResetPickAxe();
		ResetDiamond();
		ResetAccessories();
		ResetLevel();
		ResetExperience();
		UpdateRebornText();
		UpdateDiamondCounterUI();
		UpdatePickAxeUIItem();
		UpdateDpsDpcText();
		UpdateLevelText();
		UpdateExperienceProgess();
	}

	/// <summary>
	/// Three rebirths give 30 (percent), which matches the 1.3 multiplier from RebornDecimalBonus.
	/// </summary>
	public long RebornPercentBonus()
	{
		return reborn * 10L;
	}

	public double RebornDecimalBonus()
	{
		return 1 + 0.1 * reborn;
	}
	public void UpdateRebornText()
	{
		if (rebornText != null)
		{
			rebornText.text = "REBIRTH " + reborn + "  /  DPC & DPS BONUS " + RebornPercentBonus() + "%";
		}
	}

	/// <summary>
	/// Base DPC is 1 plus the pickaxe's DPC, scaled by the rebirth multiplier and truncated. At
	/// level 2 that is 1 + 72 = 73, and with one rebirth 73 × 1.1 = 80.3 becomes 80.
	/// </summary>
	public long GetCurrentDPC()
	{
		return (long) ((1L + GetPickAxeDPC(pickAxeLv)) * RebornDecimalBonus());
	}

	/// <summary>
	/// Sums each tool's DPS, then applies the rebirth multiplier once to the total and truncates
	/// toward zero.
	/// </summary>
	public long GetCurrentDPS()
	{
		long value = 0L;
		foreach (AutomateTool tool in tools)
		{
			value += tool.GetCurrentDPS();
		}

		return (long) (value * RebornDecimalBonus());
	}

	public void UpdateDpsDpcText()
	{
		string dpc = NumberFormatter.format(GetCurrentDPC());
		string dps = NumberFormatter.format(GetCurrentDPS());

		if (statsText != null)
		{
			statsText.text = "DPC " + dpc + "  /  DPS " + dps;
		}
	}
		
	//diamond 

	public long DiamondCount()
	{
		return diamond;
	}

	public void LoadDiamond()
	{
		diamond = storage.LoadLong(DIAMOND_COUNT);
	}

	public void SaveDiamond()
	{
		storage.SaveLong(DIAMOND_COUNT, diamond);
	}

	public void ResetDiamond()
	{
		diamond = 0L;
		SaveDiamond();
	}

	public void AddDiamond(long quantity)
	{
		// Zero or negative quantities are ignored; this refreshes only the counter text, and
		// SaveDiamond is what writes the stored balance.
		if (quantity > 0)
		{
			diamond += quantity;
			UpdateDiamondCounterUI();
		}
	}

	public void UpdateDiamondCounterUI()
	{
		if (diamondText != null)
		{
			diamondText.text = NumberFormatter.format(diamond);
		}
	}

	//set & get pick axe level

	public void LoadPickAxe()
	{
		pickAxeLv = storage.LoadLong(PICKAXE_LEVEL);
	}

	public void SavePickAxe()
	{
		storage.SaveLong(PICKAXE_LEVEL, pickAxeLv);
	}

	public void ResetPickAxe()
	{
		pickAxeLv = 0L;
		SavePickAxe();
	}

	public void UpdatePickAxeUIItem()
	{
		// The shop item shows the next level, its price and the DPC it adds. At level 1, level 2
		// costs 25 × 4 = 100 and adds GetPickAxeDPC(2) − GetPickAxeDPC(1) = 72 − 33 = 39.
		long nextlevel = pickAxeLv + 1;
		pickAxeItem.UpdateLevel(nextlevel);
		pickAxeItem.UpdatePrice(GetPickAxePrice(nextlevel));

		long nextDpc = GetPickAxeDPC(nextlevel) - GetPickAxeDPC(pickAxeLv);

		string dpc = NumberFormatter.format(nextDpc);

		pickAxeItem.UpdateDescription("+ " + dpc + " DPC");
	}

	public void UpgradePickAxe()
	{
		// The price is that of the level being bought, so going from 0 to 1 costs 25, and a
		// balance equal to the price is enough.
		long price = GetPickAxePrice(pickAxeLv + 1);
		if (price > diamond)
		{
			//not enough diamond
			print("Not enough diamonds");
			return;
		}

		print("Upgrade PickAxe!");

		diamond -= price;
		UpdateDiamondCounterUI();
		pickAxeLv += 1;
		UpdatePickAxeUIItem();
		PlayChaChingSound();
		UpdateDpsDpcText();
		SavePickAxe();

		//GA
		gaManager.SendUpgradeEvent("PickAxe", pickAxeLv);

	}

	public long GetPickAxeDPC(long lv)
	{
		// Grows quadratically: level 0 gives 0, level 1 gives 33 and level 10 gives 300 + 300 =
		// 600.
		return 30L * lv + 3L * lv * lv;
	}

	public long GetPickAxePrice(long lv)
	{
		// Level 0 costs nothing and level 4 costs 25 × 16 = 400.
		return 25L * (lv*lv);
	}

	//tools

	public void LoadAutomateTools()
	{
		// Each tool gets a name, its shop item, its scene model and two numeric settings passed to
		// AutomateTool.loadTool. The name also serves as SaveTool's storage key and
		// GetToolByName's lookup key.
		tools = new AutomateTool[15];



		//
		tools[0] = AutomateTool.loadTool(storage, "Wood Extractor", eWoodItem, eWoodModel, 100L, 300L);
		tools[1] = AutomateTool.loadTool(storage, "Stone Extractor", eStoneItem, eStoneModel, 500L, 1000L);
		tools[2] = AutomateTool.loadTool(storage, "Iron Extractor", eIronItem, eIronModel, 1500L, 5000L);
		tools[3] = AutomateTool.loadTool(storage, "Gold Extractor", eGoldItem, eGoldModel, 6000L, 25000L);
		tools[4] = AutomateTool.loadTool(storage, "Diamond Extractor", eDiamondItem, eDiamondModel, 20000L, 100000L);

		//
		tools[5] = AutomateTool.loadTool(storage, "Wood Tank", tWoodItem, tWoodModel, 100000L, 750000L);
		tools[6] = AutomateTool.loadTool(storage, "Stone Tank", tStoneItem, tStoneModel, 350000L, 4000000L);
		tools[7] = AutomateTool.loadTool(storage, "Iron Tank", tIronItem, tIronModel, 1000000L, 17000000L);
		tools[8] = AutomateTool.loadTool(storage, "Gold Tank", tGoldItem, tGoldModel, 5000000L, 100000000L);
		tools[9] = AutomateTool.loadTool(storage, "Diamond Tank", tDiamondItem, tDiamondModel, 30000000L, 1000000000L);

		//
		tools[10] = AutomateTool.loadTool(storage, "Wood Radiator", rWoodItem, rWoodModel, 175000000L, 7500000000L);
		tools[11] = AutomateTool.loadTool(storage, "Stone Radiator", rStoneItem, rStoneModel, 750000000L, 50000000000L);
		tools[12] = AutomateTool.loadTool(storage, "Iron Radiator", rIronItem, rIronModel, 3750000000L, 400000000000L);
		tools[13] = AutomateTool.loadTool(storage, "Gold Radiator", rGoldItem, rGoldModel, 10000000000L, 1000000000000L);
		tools[14] = AutomateTool.loadTool(storage, "Diamond Radiator", rDiamondItem, rDiamondModel, 17500000000L, 5000000000000L);
	}

	public void ResetAutomateTools()
	{
		foreach (AutomateTool tool in tools)
		{
			tool.Reset(storage);
		}
	}

	public void SaveTool(AutomateTool tool)
	{
		storage.SaveLong(tool.Name, tool.Level);
	}

	public void UpgradeAutomateTool(string name)
	{
		// name must match a tool's Name exactly as spelled in LoadAutomateTools.
		AutomateTool tool = GetToolByName(name);

		long price = tool.GetNextLevelPrice();
		if (price > diamond)
		{
			print("Not enough diamonds to upgrade " + name);
			return;
		}

		print("Upgrade " + name);

		diamond -= price;
		UpdateDiamondCounterUI();
		tool.Upgrade();
		PlayChaChingSound();
		UpdateDpsDpcText();
		// Saved after Upgrade, so the stored level is the new one.
		SaveTool(tool);

		//GA
		gaManager.SendUpgradeEvent(name, tool.Level);
	}

	public AutomateTool GetToolByName(string name)
	{
		// Linear search over the tools that returns the first exact, case-sensitive match, or null
		// when none matches.
		foreach (AutomateTool tool in tools)
		{
			if (tool.Name.Equals(name))
			{
				return tool;
			}
		}

		return null;
	}

	//accessories

	public void LoadAccessories()
	{
		string skinName = storage.LoadString(PLAYER_SKIN);
		// An empty stored name leaves the current texture in place. Otherwise the first skin
		// accessory with that name is applied, and if none matches the texture also stays
		// unchanged.
		if (skinName != string.Empty)
		{
			foreach (Accessory accs in accessories)
			{
				if (accs.type == Accessory.TYPE_SKIN)
				{
					if (accs.name.Equals(skinName))
					{
						playerSkin.material.mainTexture = accs.texture;
						break;
					}
				}
			}
		}

		// Each decoration is shown or hidden according to the flag stored under the accessory's
		// name.
		foreach (Accessory accs in accessories)
		{
			if (accs.type == Accessory.TYPE_DECORATION)
			{
				bool active = storage.LoadBool(accs.name);

				accs.gameObject.SetActive(active);
			}
		}
	}

	public void ResetAccessories()
	{
		// Storing an empty name means LoadAccessories applies no saved skin on the next load.
		storage.SaveString(PLAYER_SKIN, string.Empty);
		playerSkin.material.mainTexture = skinDefault;

		foreach (Accessory accs in accessories)
		{
			if (accs.type == Accessory.TYPE_DECORATION)
			{
				accs.gameObject.SetActive(false);
				storage.SaveBool(accs.name, false);
			}
		}
	}

	public void ResetAccessoryIndex()
	{
		accessoryIndex = 0;
	}

	public void NextAccessory()
	{
		// Wraps past the end back to 0, and PreviousAccessory wraps the other way, so with 4
		// accessories index 0 − 1 becomes 3.
		accessoryIndex++;
		if (accessoryIndex >= accessories.Length)
		{
			accessoryIndex = 0;
		}
	}

	public void PreviousAccessory()
	{
		accessoryIndex--;
		if (accessoryIndex < 0)
		{
			accessoryIndex = accessories.Length - 1;
		}
	}

	public Accessory CurrentAccessory()
	{
		// Requires a non-empty accessories array; the wrap logic keeps the index in range.
		return accessories[accessoryIndex];
	}

	public bool CanBuyCurrentAccessory()
	{
		long price = CurrentAccessory().PriceLong();

		return diamond >= price;
	}

	public void BuyCurrentAccessory()
	{
		// No balance check is made here; CanBuyCurrentAccessory holds that test. A skin replaces
		// the texture and saves its name, while a decoration is shown and its flag saved.
		Accessory current = CurrentAccessory();
		long price = current.PriceLong();
		diamond -= price;
		UpdateDiamondCounterUI();
		if (current.type == Accessory.TYPE_SKIN)
		{
			playerSkin.material.mainTexture = current.texture;
			storage.SaveString(PLAYER_SKIN, current.name);
		}
		else if (current.type == Accessory.TYPE_DECORATION)
		{
			current.gameObject.SetActive(true);
			storage.SaveBool(current.name, true);
		}

		//GA
		gaManager.SendAccessoryEvent(current.name);
	}

	//leveling

	public long LevelCount()
	{
		return level;
	}

	public void SaveLevel()
	{
		storage.SaveLong(LEVEL_CURRENT, level);
	}
		
	public void LoadLevel()
	{
		level = storage.LoadLong(LEVEL_CURRENT);

	}

	public void ResetLevel()
	{
		level = 0L;
		SaveLevel();
	}

	public void SaveExperience()
	{
		storage.SaveLong(CURRENT_EXPERIENCE, expr);
	}

	public void LoadExperience()
	{
		expr = storage.LoadLong(CURRENT_EXPERIENCE);
	}

	public void ResetExperience()
	{
		expr = 0L;
		SaveExperience();
	}

	public void UpdateLevelText()
	{
		levelText.text = "LEVEL " + level;
	}

	public void UpdateExperienceProgess()
	{
		// Bar width is expr's share of the level maximum times maxProgress. At level 2, 5 out of
		// 410 gives about 0.0122 × 1010 ≈ 12.3 units, and the height is fixed at 45.
		float fraction = (float) expr / GetLevelMaxExperience(level);
		float value = fraction * maxProgress;
		exprProgress.rectTransform.sizeDelta = new Vector2(value, 45f);
	}

	public void Leveling(long dpc)
	{
		long max = GetLevelMaxExperience(level);
		expr += dpc;
		// Levels up while experience exceeds the current maximum, carrying the remainder forward.
		// From level 0 with 0 experience, dpc 125 gives 125 > 10 → level 1 with 115, then 115 >
		// 110 → level 2 with 5, sending two leveling events. Experience exactly equal to the
		// maximum does not level up.
		while (expr > max)
		{
			level++;
			expr -= max;
			max = GetLevelMaxExperience(level);
			//GA
			gaManager.SendLevelingEvent("" + level);
		}

		UpdateLevelText();
		UpdateExperienceProgess();

	}

	public long GetLevelMaxExperience(long level)
	{
		// Equals 10 plus 100 × level², so level 0 needs 10, level 1 needs 110 and level 2 needs
		// 410.
		return 10L + level * 10L * (level*10L);
	}

}
