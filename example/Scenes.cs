// The scenes "Game" and "Adventure 1", built from the real classes as their scene files would
// set them up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder fills the scene being loaded: it makes the objects, sets every field their
/// behaviours read in Start, and replaces Program.commands with that scene's player commands.
/// Engine.Frame calls a builder after dropping the old scene's objects and pending calls. The
/// following Frame(0f) from Program.Step then starts the new behaviours, so all the wiring here is
/// in place before any Start runs.
/// </summary>
public static class Scenes {

	public static void BuildGame() {
		// All the managers sit on one GameObject, so GetComponent called on any of them finds the
		// others.
		GameObject managers = new GameObject("Managers");
		StorageManager storage = managers.AddComponent<StorageManager>();
		GAManager gaManager = managers.AddComponent<GAManager>();
		AdManager adManager = managers.AddComponent<AdManager>();
		QuestManager questManager = managers.AddComponent<QuestManager>();
		questManager.storage = storage;
		questManager.questKeys = new string[] { "Quest Mine", "Quest Adventure" };
		DataManager data = managers.AddComponent<DataManager>();
		GuiController gui = managers.AddComponent<GuiController>();
		GameController game = managers.AddComponent<GameController>();
		AudioSource audio = managers.AddComponent<AudioSource>();
		Add<MineCube>("Mine", null);

		Incr incr = Add<Incr>("Incr", null);
		incr.text = incr.gameObject.AddComponent<TextMesh>();
		incr.transform.position = new Vector3(0f, 1f, 0f);
		// The Incr object is made a prefab after its position is set, so it leaves the scene and
		// gets no Start or Update and is not found. GameController.Mine clones it at (0, 1, 0) on
		// each tap, and Instantiate points the clone's text field at the clone's own TextMesh.
		Engine.Prefab(incr.gameObject);
		game.dataManager = data;
		game.incr = incr;

		data.storage = storage;
		data.gaManager = gaManager;
		data.questManager = questManager;
		data.guiController = gui;
		data.audioSource = audio;
		data.chachingClip = Clip("Cha-ching");
		data.rebornClip = Clip("Rebirth");
		data.levelupClip = Clip("Level up");
		data.flash = Add<Flash>("Flash", null);
		data.flash.image = data.flash.gameObject.AddComponent<Image>();
		// White at alpha 0, so the flash starts invisible.
		data.flash.image.color = new Color(1f, 1f, 1f, 0f);
		data.skinDefault = new Texture { name = "Default" };
		data.playerSkin = Add<SkinnedMeshRenderer>("Player", null);
		// Program.Screen prints this texture's name, so the screen reads "skin: Default" until the
		// material's texture changes.
		data.playerSkin.material = new Material { mainTexture = data.skinDefault };
		data.diamondText = Label("Diamonds", null);
		data.levelText = Label("Level", null);
		data.statsText = Label("Stats", null);
		data.exprProgress = Add<Image>("Experience", null);

		// The shop starts hidden and every item is its child, so none of the items' labels is
		// active in the hierarchy. Screen lists none of them until the panel is shown.
		Transform shop = Panel("Shop");
		data.pickAxeItem = Item("Pickaxe", shop);
		data.pickAxeItem.itemName.text = "Pickaxe";
		data.eWoodItem = Item("Wood Extractor", shop); data.eWoodModel = Model("Wood Extractor");
		data.eStoneItem = Item("Stone Extractor", shop); data.eStoneModel = Model("Stone Extractor");
		data.eIronItem = Item("Iron Extractor", shop); data.eIronModel = Model("Iron Extractor");
		data.eGoldItem = Item("Gold Extractor", shop); data.eGoldModel = Model("Gold Extractor");
		data.eDiamondItem = Item("Diamond Extractor", shop); data.eDiamondModel = Model("Diamond Extractor");
		data.tWoodItem = Item("Wood Tank", shop); data.tWoodModel = Model("Wood Tank");
		data.tStoneItem = Item("Stone Tank", shop); data.tStoneModel = Model("Stone Tank");
		data.tIronItem = Item("Iron Tank", shop); data.tIronModel = Model("Iron Tank");
		data.tGoldItem = Item("Gold Tank", shop); data.tGoldModel = Model("Gold Tank");
		data.tDiamondItem = Item("Diamond Tank", shop); data.tDiamondModel = Model("Diamond Tank");
		data.tDiamondModel.gameObject.AddComponent<DiamondTank>();
		data.rWoodItem = Item("Wood Radiator", shop); data.rWoodModel = Model("Wood Radiator");
		data.rStoneItem = Item("Stone Radiator", shop); data.rStoneModel = Model("Stone Radiator");
		data.rIronItem = Item("Iron Radiator", shop); data.rIronModel = Model("Iron Radiator");
		data.rGoldItem = Item("Gold Radiator", shop); data.rGoldModel = Model("Gold Radiator");
		data.rDiamondItem = Item("Diamond Radiator", shop); data.rDiamondModel = Model("Diamond Radiator");
		data.rebornItem = Item("Rebirth item", shop);
		data.rebornItem.itemName.text = "Rebirth";
		data.rebornItem.description.text = "+ 10% DPC & DPS";
		data.rebornItem.price.text = NumberFormatter.format(6000000000000L);
		data.rebornText = Label("Rebirth", shop);

		data.accessories = new Accessory[] {
			AccessoryItem("Gold Skin", Accessory.TYPE_SKIN, "5000"),
			AccessoryItem("Crown", Accessory.TYPE_DECORATION, "1000")
		};
		data.accessories[0].texture = new Texture { name = "Gold" };
		// Only Gold Skin gets a texture and is hidden, while Crown stays active. Screen's
		// decoration list finds only active Accessory components, so it shows Crown at start.
		data.accessories[0].gameObject.SetActive(false);

		gui.dataManager = data;
		gui.adManager = adManager;
		gui.questManager = questManager;
		gui.audioSource = audio;
		gui.clickClip = Clip("Click");
		gui.chachingClip = data.chachingClip;
		gui.errorClip = Clip("Error");
		gui.shopPanel = shop;
		// Hidden like the panels, so its name, price and image children stay off the screen until
		// it is shown.
		gui.accessoryPanel = Add<AccessoryPanel>("Accessories", null);
		gui.accessoryPanel.gameObject.SetActive(false);
		gui.accessoryPanel.itemName = Label("Accessory", gui.accessoryPanel.transform);
		gui.accessoryPanel.itemPrice = Label("Accessory price", gui.accessoryPanel.transform);
		gui.accessoryPanel.itemImage = Add<Image>("Accessory image", gui.accessoryPanel.transform);
		gui.questPanel = Panel("Quests");
		Label("Quests", gui.questPanel).text = "QUESTS";
		gui.settingPanel = Panel("Settings");
		gui.audioText = Label("Audio", gui.settingPanel);
		gui.audioText.text = "Audio : On";
		gui.resetPanel = Panel("Reset");
		Label("Reset", gui.resetPanel).text = "Reset all progress?";
		gui.loadingPanel = Panel("Loading");
		Label("Loading", gui.loadingPanel).text = "Loading...";
		gui.flashPanel = Panel("Flash panel");
		Label("Flash panel", gui.flashPanel).text = "An adventure needs 1,000 diamonds";

		// Keys are the first word of a line, and Program.Run passes the rest after one space as
		// the argument, which only "tool" uses: "tool Iron Tank" gives "Iron Tank".
		Program.commands = new Dictionary<string, Action<string>> {
			["tap"] = a => game.Mine(),
			["pickaxe"] = a => data.UpgradePickAxe(),
			["tool"] = a => {
				// An unknown name only prints a line, so UpgradeAutomateTool is reached only with
				// a name that GetToolByName resolves.
				if (data.GetToolByName(a) == null) {
					Console.WriteLine("No tool named " + a);
				}
				else {
					data.UpgradeAutomateTool(a);
				}
			},
			["rebirth"] = a => data.Reborn(),
			["shop"] = a => gui.ToggleShopPanel(),
			["accessories"] = a => gui.ToggleAccessoryPanel(),
			["quests"] = a => gui.ToggleQuestPanel(),
			["settings"] = a => gui.ToggleSettingPanel(),
			["next"] = a => gui.NextAccessory(),
			["previous"] = a => gui.PreviousAccessory(),
			["buy"] = a => gui.BuyAccessory(),
			["audio"] = a => gui.AudioClicked(),
			["rate"] = a => gui.RateClicked(),
			["reset"] = a => gui.ResetClicked(),
			["confirm"] = a => gui.ConfirmResetClicked(),
			["decline"] = a => gui.DeclineResetClicked(),
			["adventure"] = a => gui.StartAdventure(),
			["close"] = a => gui.HideFlashPanel()
		};
	}

	/// <summary>
	/// Runs after the Game scene's objects are gone, so its StorageManager is a new one and
	/// progress carries over only through the static PlayerPrefs.
	/// </summary>
	public static void BuildAdventure() {
		GameObject managers = new GameObject("Managers");
		Adventure1Controller controller = managers.AddComponent<Adventure1Controller>();
		controller.storageManager = managers.AddComponent<StorageManager>();
		controller.gaManager = managers.AddComponent<GAManager>();
		controller.audioSource = managers.AddComponent<AudioSource>();
		controller.clickSound = Clip("Click");
		controller.miningSound = Clip("Mining");
		controller.animator = Add<Animator>("Player", null);
		controller.score = Label("Score", null);
		controller.diamondCountText = Label("Diamonds", null);
		controller.loadingPanel = Panel("Loading");
		Label("Loading", controller.loadingPanel).text = "Loading...";
		controller.gameoverPanel = Panel("Game over");
		controller.gameoverScore = Label("Game over score", controller.gameoverPanel);
		controller.gameoverDiamonds = Label("Game over diamonds", controller.gameoverPanel);

		// Program.Physics reads this transform. A falling object whose y is at or below the
		// ground's, 0 here since the position is never set, gets OnTriggerEnter with this
		// Collider.
		Program.ground = Add<Collider>("Ground", null).transform;
		Program.ground.gameObject.tag = "Ground";

		ParticleSystem hit = Add<ParticleSystem>("Hit", null);
		hit.gameObject.AddComponent<CFX_ShurikenThreadFix>();
		hit.gameObject.AddComponent<CFX_AutoDestructShuriken>();
		// Prefabs leave the scene. A clone's ParticleSystem takes Time.time when it is copied, so
		// each spawned effect stays alive for one second from its Instantiate.
		Engine.Prefab(hit.gameObject);
		ParticleSystem broken = Add<ParticleSystem>("Break", null);
		broken.gameObject.AddComponent<ParticleAutoDestroy>();
		Engine.Prefab(broken.gameObject);

		FallingDiamond diamond = Add<FallingDiamond>("Falling Diamond", null);
		diamond.gameObject.tag = "Falling";
		diamond.gameObject.AddComponent<Collider>();
		diamond.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Diamond" };
		// These point at the prefab particles, outside the diamond's tree, so Instantiate does not
		// remap them and every clone keeps the same two prefabs.
		diamond.hitParticle = hit.transform;
		diamond.breakParticle = broken.transform;
		// A Sprite of its own, which Program.Screen compares by reference with the renderer's
		// sprite to mark a falling object as a skull.
		diamond.skullSprite = new Sprite { name = "Skull" };
		diamond.transform.position = new Vector3(0f, 10f, 0f);
		Engine.Prefab(diamond.gameObject);
		controller.fallingDiamond = diamond;

		// A tap's number indexes FindObjectsOfType<FallingDiamond>, the same list in the same
		// order that Screen prints. So "tap 0" hits the "Falling 0" line, since no frame runs
		// between the print and the tap.
		Program.commands = new Dictionary<string, Action<string>> {
			["tap"] = Program.Tap,
			["restart"] = a => controller.Restart(),
			["home"] = a => controller.BackToMainPage()
		};
	}

	/// <summary>
	/// The GameObject constructor adds the Transform and joins the scene. Setting the parent before
	/// AddComponent puts the object under it, and null leaves it at the root.
	/// </summary>
	static T Add<T>(string name, Transform parent) where T : Component, new() {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g.AddComponent<T>();
	}

	static Text Label(string name, Transform parent) {
		return Add<Text>(name, parent);
	}

	/// <summary>
	/// A panel starts hidden.
	/// </summary>
	static Transform Panel(string name) {
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g.transform;
	}

	static ListItem Item(string name, Transform shop) {
		ListItem item = Add<ListItem>(name, shop);
		// Labels are named after the item, so Screen prints lines such as "Wood Tank price: ..."
		// once the shop is shown.
		item.itemName = Label(name + " name", item.transform);
		item.description = Label(name + " description", item.transform);
		item.level = Label(name + " level", item.transform);
		item.price = Label(name + " price", item.transform);
		return item;
	}

	static Transform Model(string name) {
		// A bare object at the root, active from the start.
		return new GameObject(name + " model").transform;
	}

	static Accessory AccessoryItem(string name, int type, string price) {
		Accessory accessory = Add<Accessory>(name, null);
		// In this code a component's name is its own field, apart from its GameObject's name.
		// Screen's decoration list prints the component's name, so it is set again here.
		accessory.name = name;
		accessory.type = type;
		accessory.price = price;
		accessory.sprite = new Sprite { name = name };
		return accessory;
	}

	static AudioClip Clip(string name) {
		// Only a name: AudioSource.PlayOneShot prints "Sound: " with it while the volume is above
		// 0.
		return new AudioClip { name = name };
	}
}
