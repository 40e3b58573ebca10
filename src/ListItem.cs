/*
 * Displays one list entry's name, price, description and level in UI Text fields; the price is
 * formatted by NumberFormatter.format.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItem : MonoBehaviour {

	public Text itemName;
	public Text price;
	public Text description;
	public Text level;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void UpdatePrice(long price) {
		this.price.text = NumberFormatter.format (price);
	}

	public void UpdateName(string name) {
		this.itemName.text = name + string.Empty;
	}

	public void UpdateDescription(string description) {
		this.description.text = description + string.Empty;
	}

	public void UpdateLevel(long level) {
		// A level of 5 displays as "LV 5".
		this.level.text = "LV " + level;
	}
}
