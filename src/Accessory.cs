/*
 * Holds a shop accessory's name, images, type and price, which is stored as text.
 */
using UnityEngine;

public class Accessory : MonoBehaviour {
	public static readonly int TYPE_DECORATION = 1;
	public static readonly int TYPE_SKIN = 0;

	public string name;
	public Texture texture;
	public Sprite sprite;
	public string price;
	public int type;

	public long PriceLong() {
		// Null, non-numeric or out-of-range price text yields 0.
		try {
			return long.Parse(price);
		} catch {
			return 0;
		}
	}

}
