using UnityEngine;

public class BackgroundBehaviour : MonoBehaviour {
	public Transform ball;

	public Color color0;
	public Color color1;
	public Gradient grad;
	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().color = color0;
	}
	
	// Update is called once per frame
	void Update () {

		// Follows the ball in x and y at a fixed depth of 10.
		transform.position = new Vector3(ball.position.x,ball.position.y,10f);
			  
		// Each frame this overrides the color0 set in Start.
		GetComponent<SpriteRenderer>().color = new Color32(217, 179, 213, 255);
	}
}
