using UnityEngine;

public class Incr : MonoBehaviour {

	public TextMesh text;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 position = transform.position;

        // Rises at 2 units per second and destroys itself once y is above 3.
        if (position.y > 3) {
            Destroy (this.gameObject);
        } else {
            position.y += 2f * Time.deltaTime;

            transform.position = position;
        }
	}

	public void SetText(string s) {
		text.text = s;
	}
}
