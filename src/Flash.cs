using UnityEngine;
using UnityEngine.UI;

public class Flash : MonoBehaviour
{
	bool flash;
	public Image image;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (flash)
		{
			Color color = image.color;
			// Alpha drops by one per second, so a flash from full alpha fades out in about one
			// second.
			color.a -= Time.deltaTime;
			if (color.a <= 0)
			{
				color.a = 0;
				flash = false;
			}

			image.color = color;
		}
	}

	public void StartFlash()
	{
		flash = true;
		Color color = image.color;
		// Restarts at full opacity even if a previous flash is still fading.
		color.a = 1;
		image.color = color;
	}
}
