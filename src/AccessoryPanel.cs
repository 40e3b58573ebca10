/*
 * Copies an accessory's name, formatted price and sprite into three UI elements, so an unparsable
 * price displays as zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccessoryPanel : MonoBehaviour {
	public Text itemName;
	public Text itemPrice;
	public Image itemImage;


	public void UpdateData(Accessory ac) {
		itemName.text = ac.name;
		itemPrice.text = NumberFormatter.format(ac.PriceLong());
		itemImage.sprite = ac.sprite;
	}

}
