using UnityEngine;

public class AlphaLayerBehaviour : MonoBehaviour {
	public Transform ball;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Tracks the ball in x and y; z stays fixed at -1 whatever the ball's depth.
		transform.position = new Vector3(ball.position.x,ball.position.y,-1f);
	}
}
