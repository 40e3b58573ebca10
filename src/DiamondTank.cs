/*
 * Moves the object up and down between heights 0.7 and 2.5 at a speed set randomly per instance
 * (0.1 to 1 times 0.4 units per second), reversing direction once it passes either bound.
 */
using UnityEngine;

public class DiamondTank : MonoBehaviour
{
	float vY = 0.4f;
	float top = 2.5f;
	float bottom = 0.7f;

	// Use this for initialization
	void Start ()
	{
		vY = vY * Random.Range(0.1f, 1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos = transform.position;
		pos.y += vY * Time.deltaTime;
		transform.position = pos;

		CheckBoundary();
		
	}

	void CheckBoundary()
	{
		if (vY > 0)
		{
			if (transform.position.y > top)
			{
				vY *= -1f;
			}
		}
		else if (vY < 0)
		{
			if (transform.position.y < bottom)
			{
				vY *= -1f;
			}
				
		}
	}
}
