/*
 * Models an upgradable tool whose level is stored under its name. DPS grows linearly with level
 * and price grows quadratically. Loading, upgrading and resetting each refresh the shop list entry
 * and the model afterwards. Reset saves the level, but Upgrade only changes it in memory.
 */
using UnityEngine;

public class AutomateTool {
	private string name;
	private long level;
	private ListItem listItem;
	private Transform model;
	private long dpsPerLv;
	private long priceFactor;

	public string Name {
		get {
			return this.name;
		}
	}

	public long Level {
		get {
			return this.level;
		}
	}

	public static AutomateTool loadTool(StorageManager storage, string name, ListItem listItem, Transform model, long dpsPerLv, long priceFactor) {
		AutomateTool t = new AutomateTool();
		t.name = name;
		t.level = storage.LoadLong(name);
		t.listItem = listItem;
		t.model = model;
		t.dpsPerLv = dpsPerLv;
		t.priceFactor = priceFactor;
		t.UpdateListItem ();
		t.UpdateModel ();
		return t;
	}

	public void Reset(StorageManager s) {
		this.level = 0;
		s.SaveLong(name, level);
		UpdateListItem ();
		UpdateModel ();
	}

	public void UpdateListItem() {
		// The list entry shows the next level and its price, not the current level.
		long nextLevel = this.level + 1L;
		listItem.UpdateName (name);
		listItem.UpdateDescription("+ " + NumberFormatter.format (dpsPerLv) + " DPS");
		listItem.UpdateLevel (nextLevel);
		listItem.UpdatePrice (GetPrice (nextLevel));
	}

	public void UpdateModel() {
		// The model is visible only from level 1 upward.
		model.gameObject.SetActive (level > 0);
	}

	public long GetCurrentDPS() {
		return this.GetDPS(this.level);
	}

	public long GetNextLevelPrice() {
		return this.GetPrice (this.level + 1);
	}

	public long GetDPS(long lv) {
		return lv * this.dpsPerLv;
	}

	public long GetPrice(long lv) {
		// This uses integer division. With priceFactor 100 at level 3, the price is 100 + 900 / 10
		// = 190.
		return this.priceFactor + (this.priceFactor * (lv * lv)) / 10;
	}

	public void Upgrade() {
		this.level ++;
		UpdateListItem ();
		UpdateModel ();
	}
}
