/*
 * Moves a clickable diamond straight down from a random x between −5 and 5, keeping a shared score
 * and game-over flag in static fields that Reset clears. Clicking a diamond scores it, while
 * clicking a skull ends the game. A diamond reaching the ground ends the game, whereas a skull
 * there, or a skull touching another falling object, just disappears. GameOver destroys every
 * FallingDiamond with a break effect.
 */
using UnityEngine;

public class FallingDiamond : MonoBehaviour {

	public static int counter = 0;

	public static int score;
	public static bool gameOver;

	public static void Reset()
	{
		counter = 0;
		score = 0;
		gameOver = false;
	}

	public Transform hitParticle;
	public Transform breakParticle;
	public Sprite skullSprite;
	float speed;
	private bool isSkull;
	SpriteRenderer sr;
	// Use this for initialization
	void Start () {
		float r = Random.Range(-5f, 5f);
		Vector3 pos = transform.position;
		pos.x = r;
		transform.position = pos;
		// Speed rises by 1% of 5 for each diamond spawned so far across all instances. Counter 50
		// falls at 7.5, and from counter 100 onward speed stays at the cap of 10.
		speed = 5f * (1 + 0.01f*counter);
		if (speed > 10f)
		{
			speed = 10f;
		}
		counter++;

		
	}

	public void SwitchToSkull()
	{
		isSkull = true;
		if (sr == null)
		{
			sr = GetComponent<SpriteRenderer>();
		}

		sr.sprite = skullSprite;
	}
	
	// Update is called once per frame
	void Update () {
		Move();
	}

	void Move()
	{
		Vector3 pos = transform.position;
		pos.y -= speed * Time.deltaTime;
		transform.position = pos;
	}

	void OnMouseDown()
	{
		if (isSkull)
		{
			//Skull diamond
			GameOver();
			return;
		}

		score++;
		Instantiate(hitParticle, transform.position, Quaternion.identity);
		Destroy(gameObject);

	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "Ground")
		{
			//touch ground
			Instantiate(breakParticle, transform.position, Quaternion.identity);
			if (isSkull)
			{
				Destroy(gameObject);
			}
			else
			{
				GameOver();
			}
		}
		else if (c.gameObject.tag == "Falling")
		{
			//hit another falling diamond
			if (isSkull)
			{
				Destroy(gameObject);
			}
		}
	}

	void GameOver()
	{
		gameOver = true;
		FallingDiamond[] finds = FindObjectsOfType<FallingDiamond>();
		foreach (FallingDiamond find in finds)
		{
			Instantiate(breakParticle, find.transform.position, Quaternion.identity);
			Destroy(find.gameObject);
		}
	}
}
