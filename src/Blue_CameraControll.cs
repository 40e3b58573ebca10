using UnityEngine;

public class Blue_CameraControll : MonoBehaviour {

	public GameObject new_Position;
	Transform from_iniPos;
	Transform to_iniPos;
	public Vector3 offset_Vector;
	public float smooth_speed;

	void Start () {

		from_iniPos = new_Position.transform;
		to_iniPos = this.transform;
	}
	
	
	void Update () {

		// Each frame covers smooth_speed of the remaining gap to target plus offset; 0.5 halves
		// it.
		this.transform.position = Vector3.Lerp(to_iniPos.position, from_iniPos.position+offset_Vector, smooth_speed);
	}
}
