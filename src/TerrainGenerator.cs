using UnityEngine;

public class TerrainGenerator : MonoBehaviour {
	public Transform ball;
	private float gridSize = 1.05f;
	private Transform line;

	/// <summary>
	/// Destroys the last run's line and starts a new, empty one under this object.
	/// </summary>
	public void beginInit () {
		if (line != null)
			Destroy(line.gameObject);
		line = new GameObject("Line").transform;
		line.parent = transform;
	}

	/// <summary>
	/// Lays one block, one cell in size, on the ball's cell of the 1.05 grid, rounded as
	/// BallBehaviour rounds.
	/// </summary>
	public void addBlock () {
		GameObject block = new GameObject("Block");
		block.transform.parent = line;
		block.transform.position = new Vector3(Mathf.Round(ball.position.x/gridSize)*gridSize,Mathf.Round(ball.position.y/gridSize)*gridSize,0.0f);
		block.transform.localScale = new Vector3(gridSize,gridSize,1.0f);
		block.AddComponent<SpriteRenderer>();
		block.AddComponent<LineCollider>().ball = ball;
	}
}
