/*
 * Copies the ball's rotation and eases the camera's z toward a depth picked by coin count: -2.75
 * from 0, -3.25 from 5, -4 from 15, -4.5 from 30. Later checks override earlier ones, so 20 coins
 * gives -4.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	public float RotateSpeed;
	public float cameraOffset;
	public GameObject manager;
	
	
	public Transform Ball;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (manager.GetComponent<Manager>().coinCount >= 0)
			cameraOffset = -2.75f;
		if (manager.GetComponent<Manager>().coinCount >= 5)
			cameraOffset = -3.25f;
		if (manager.GetComponent<Manager>().coinCount >= 15)
			cameraOffset = -4.0f;
		if (manager.GetComponent<Manager>().coinCount >= 30)
			cameraOffset = -4.5f;

		transform.rotation = Ball.rotation;
		transform.position = new Vector3(transform.position.x,transform.position.y,Mathf.Lerp(transform.position.z,cameraOffset,1f*Time.deltaTime));
	}
}
