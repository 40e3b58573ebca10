/*
 * Each frame, moves this object partway toward a target object's position plus an offset.
 */
using UnityEngine;

public class Blue_CameraControll : MonoBehaviour {

	public GameObject new_Position;
	Transform target_Transform;
	Transform own_Transform;
	public Vector3 offset_Vector;
	public float smooth_speed;

	void Start () {

		target_Transform = new_Position.transform;
		own_Transform = this.transform;
	}
	
	
	void Update () {

		// A smooth_speed of 0.1 covers a tenth of the remaining gap per frame.
		this.transform.position = Vector3.Lerp(own_Transform.position, target_Transform.position+offset_Vector, smooth_speed);
	}
}
