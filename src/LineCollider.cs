using UnityEngine;

public class LineCollider : MonoBehaviour {
	public Transform ball;
	public bool isColliding;

	// Update is called once per frame
	void Update () {
		// A block is laid under the ball, so it turns solid only once the ball has left it, and
		// stays so.
		if (!GetComponent<Renderer>().bounds.Intersects(ball.GetComponent<Renderer>().bounds))
			isColliding = true;
	}
}
