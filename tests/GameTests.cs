/*
 * Drives the main screen through program commands. It checks the displayed text, saved PlayerPrefs
 * values and printed sound, analytics, ad and application lines. Because Start seeds saved
 * progress and restarts the program, one test can call it twice, once one diamond short and once
 * at the exact price. The tests cover loading, tapping and ticking, upgrades, rebirth, reset,
 * accessories, panel navigation with ads, audio, rating and the adventure's entry cost.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play {
	[Fact]
	public void StartShowsSavedProgress() {
		Start("Diamond Count", "1500", "Current Level", "2", "Current Experience", "205", "PickAxe Level", "3",
			"Wood Extractor", "2", "Player Skin", "Gold Skin", "Crown", "1");
		// Saved pickaxe level 3 appears as LV 4, and a level 2 Wood Extractor gives DPS 200.
		Shows("Diamonds: 1,500", "Level: LEVEL 2", "Stats: DPC 118  /  DPS 200",
			"Experience bar: 505 of 1010, skin: Gold, decorations: Crown");
		DataManager data = Find<DataManager>();
		Assert.Equal("LV 4", data.pickAxeItem.level.text);
		Assert.True(data.eWoodModel.gameObject.activeSelf);
		Assert.False(data.eStoneModel.gameObject.activeSelf);
		Assert.Contains("Analytics: view Game View", Printed());
	}

	[Fact]
	public void TapAddsDpcAndTickAddsDpsAndSaves() {
		Start("Wood Extractor", "1");
		// One tap at DPC 1 gives 1 diamond, and one second at DPS 100 from a level 1 Wood
		// Extractor adds 100, making 101.
		Run("tap");
		Shows("Diamonds: 1", "Experience bar: 101 of 1010, skin: Default, decorations: ");
		Assert.Equal("+1", Find<Incr>().text.text);
		Run("wait 1");
		Shows("Diamonds: 101");
		Assert.Equal("101", Saved(DataManager.DIAMOND_COUNT));
		Assert.Equal("1", Saved(DataManager.CURRENT_EXPERIENCE));
		// Starting again without clearing PlayerPrefs shows that diamonds and experience survive a
		// restart.
		Program.Start();
		Shows("Diamonds: 101", "Experience bar: 101 of 1010, skin: Default, decorations: ");
	}

	[Fact]
	public void PickaxeUpgrade() {
		// The first pickaxe level costs 25, so 24 is refused and 25 spends down to 0. The next
		// level then costs 100 and offers + 39 DPC.
		Start("Diamond Count", "24");
		Run("pickaxe");
		Assert.Contains("Not enough diamonds", Printed());
		Shows("Diamonds: 24", "Stats: DPC 1  /  DPS 0");

		Start("Diamond Count", "25");
		Run("pickaxe");
		Shows("Diamonds: 0", "Stats: DPC 34  /  DPS 0");
		ListItem item = Find<DataManager>().pickAxeItem;
		Assert.Equal("LV 2", item.level.text);
		Assert.Equal("100", item.price.text);
		Assert.Equal("+ 39 DPC", item.description.text);
		Assert.Equal("1", Saved(DataManager.PICKAXE_LEVEL));
		string printed = Printed();
		Assert.Contains("Sound: Cha-ching", printed);
		Assert.Contains("Analytics: event Upgrade / PickAxe / 1", printed);
	}

	[Fact]
	public void ToolUpgrade() {
		// The first Wood Extractor level costs 330: 329 is refused with the tool's name in the
		// message, and 330 buys it for DPS 100.
		Start("Diamond Count", "329");
		Run("tool Wood Extractor");
		Assert.Contains("Not enough diamonds to upgrade Wood Extractor", Printed());
		Shows("Diamonds: 329", "Stats: DPC 1  /  DPS 0");

		Start("Diamond Count", "330");
		Run("tool Wood Extractor");
		Shows("Diamonds: 0", "Stats: DPC 1  /  DPS 100");
		DataManager data = Find<DataManager>();
		Assert.True(data.eWoodModel.gameObject.activeSelf);
		Assert.Equal("LV 2", data.eWoodItem.level.text);
		Assert.Equal("1", Saved("Wood Extractor"));
		Assert.Contains("Analytics: event Upgrade / Wood Extractor / 1", Printed());
	}

	[Fact]
	public void Rebirth() {
		// One diamond short of 6,000,000,000,000, rebirth is refused and RebornCount stays 0.
		Start("Diamond Count", "5999999999999");
		Run("rebirth");
		Assert.Contains("Not enough diamonds", Printed());
		Assert.Equal(0L, Find<DataManager>().RebornCount());

		Start("Diamond Count", "6000000000000", "PickAxe Level", "3", "Wood Extractor", "2", "Current Level", "2",
			"Player Skin", "Gold Skin", "Crown", "1", "Quest Mine", "5");
		// A successful rebirth closes the shop and sets the flash to full alpha. It zeroes
		// diamonds, level, upgrades, skin, decorations and quest values, while the reborn count
		// becomes 1 with a 10% bonus.
		Run("shop", "rebirth");
		DataManager data = Find<DataManager>();
		Assert.Equal("REBIRTH 1  /  DPC & DPS BONUS 10%", data.rebornText.text);
		Shows("Diamonds: 0", "Level: LEVEL 0", "Stats: DPC 1  /  DPS 0",
			"Experience bar: 0 of 1010, skin: Default, decorations: ");
		Assert.False(data.guiController.shopPanel.gameObject.activeSelf);
		Assert.Equal(1f, data.flash.image.color.a);
		Assert.Equal("1", Saved(DataManager.REBORN_COUNT));
		Assert.Equal("0", Saved("Wood Extractor"));
		Assert.Equal("0", Saved("Quest Mine"));
		string printed = Printed();
		Assert.Contains("Sound: Rebirth", printed);
		Assert.Contains("Analytics: event REBORN / - / 1", printed);
	}

	[Fact]
	public void ResetDeclinedOrConfirmed() {
		Start("Diamond Count", "500", "Reborn Count", "2", "Crown", "1", "Quest Mine", "5");
		// Reset asks first. Declining hides the reset panel with progress kept, while confirming
		// clears diamonds, reborn count, decorations and quest values, closes settings and shows
		// the banner again.
		Run("settings", "reset");
		Shows("Reset: Reset all progress?");
		Run("decline");
		Shows("Audio: Audio : On", "Diamonds: 500");
		Assert.False(Find<GuiController>().resetPanel.gameObject.activeSelf);

		Run("reset", "confirm");
		Shows("Diamonds: 0", "Experience bar: 0 of 1010, skin: Default, decorations: ");
		Assert.False(Find<GuiController>().settingPanel.gameObject.activeSelf);
		Assert.Equal("0", Saved(DataManager.REBORN_COUNT));
		Assert.Equal("0", Saved("Quest Mine"));
		Assert.Contains("Ad: banner shown", Printed());
	}

	[Fact]
	public void Accessories() {
		Start("Diamond Count", "6000");
		Run("accessories");
		// The browser opens on Gold Skin at 5,000, and previous reaches Crown at 1,000. Each
		// purchase closes the panel, and 6000 diamonds buy both, ending at 0.
		Shows("Accessory: Gold Skin", "Accessory price: 5,000");
		Run("previous");
		Shows("Accessory: Crown", "Accessory price: 1,000");
		Run("next");
		Shows("Accessory: Gold Skin");
		Run("buy");
		Shows("Diamonds: 1,000", "Experience bar: 0 of 1010, skin: Gold, decorations: ");
		Assert.False(Find<GuiController>().accessoryPanel.gameObject.activeSelf);
		Run("accessories", "next", "buy");
		Shows("Diamonds: 0", "Experience bar: 0 of 1010, skin: Gold, decorations: Crown");
		Assert.Equal("Gold Skin", Saved(DataManager.PLAYER_SKIN));
		Assert.Equal("1", Saved("Crown"));
		Assert.Contains("Analytics: event ACCESSORY / Crown / ", Printed());

		// A third purchase with 0 diamonds fails: the count stays 0 and the error sound plays.
		Run("accessories", "next", "buy");
		Shows("Accessory: Gold Skin", "Diamonds: 0");
		Assert.Contains("Sound: Error", Printed());
	}

	[Fact]
	public void PanelsEscapeAndAds() {
		Start();
		GuiController gui = Find<GuiController>();
		// Opening settings from the shop swaps panels and hides the banner; closing settings shows
		// it again.
		Run("shop", "settings");
		Assert.False(gui.shopPanel.gameObject.activeSelf);
		Assert.True(gui.settingPanel.gameObject.activeSelf);
		Assert.Contains("Ad: banner hidden", Printed());
		Run("settings");
		Assert.Contains("Ad: banner shown", Printed());

		// Back leaves one panel at a time, from reset to settings and then each panel closed; it
		// quits only when no panel is open.
		Run("settings", "reset", "back");
		Shows("Audio: Audio : On");
		Run("back");
		Assert.False(gui.settingPanel.gameObject.activeSelf);
		foreach (string panel in new string[] { "shop", "accessories", "quests" }) {
			Run(panel, "back");
		}
		Assert.DoesNotContain("Application: Quit", Printed());
		Assert.False(gui.shopPanel.gameObject.activeSelf || gui.accessoryPanel.gameObject.activeSelf || gui.questPanel.gameObject.activeSelf);
		Run("back");
		Assert.Contains("Application: Quit", Printed());

		// Opening the shop after 301 seconds shows an interstitial, and 299 seconds later none
		// follows: Split giving 2 parts means exactly one match. Two more seconds pass 300, and
		// the next opening shows one again.
		Run("wait 301", "shop", "wait 299", "shop");
		Assert.Equal(2, Printed().Split("Ad: interstitial shown").Length);
		Run("wait 2", "shop");
		Assert.Contains("Ad: interstitial shown", Printed());
	}

	[Fact]
	public void AudioAndRate() {
		Start();
		Run("settings", "audio");
		Shows("Audio: Audio : Off");
		Assert.Equal(0f, AudioListener.volume);
		Printed();
		// With audio off, rate opens the store page without a sound line; with audio back on it
		// plays the click sound.
		Run("rate");
		string printed = Printed();
		Assert.Contains("Application: OpenURL market://details?id=com.example.mineclick", printed);
		Assert.DoesNotContain("Sound", printed);
		Run("audio", "rate");
		Shows("Audio: Audio : On");
		Assert.Contains("Sound: Click", Printed());
	}

	[Fact]
	public void AdventureNeedsThousandDiamonds() {
		// 999 is one short of the 1,000 entry cost. One tap brings it to exactly 1,000, which is
		// enough, and the saved count is still 1000 once the adventure is open.
		Start("Diamond Count", "999");
		Run("adventure");
		Shows("Flash panel: An adventure needs 1,000 diamonds");
		Assert.Contains("Sound: Error", Printed());
		Run("close", "tap", "adventure");
		Assert.Equal("1000", Saved(DataManager.DIAMOND_COUNT));
		Shows("Diamonds: 1,000");
		Assert.NotNull(Find<Adventure1Controller>());
		Assert.Contains("Analytics: view Adventure 1 View", Printed());
	}
}
