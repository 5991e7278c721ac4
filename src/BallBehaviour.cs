/*
 * Drives the falling ball. Each frame in game state 0 it reads quarter-turn input, rotates toward
 * it, moves along its own down direction, moves the camera and asks the terrain generator for a
 * block whenever it enters a new grid cell. It then tests for block overlap. After a hit it keeps
 * rotating, counts up to waitTime and stops the explosion, then calls the manager's gameOver.
 * Reset undoes the hit state for the next run.
 */
using UnityEngine;

public class BallBehaviour : MonoBehaviour {
	public bool noClip;
	public float RotationSpeed;
	public float StartSpeed;
	public float SpeedUp;
	public float Acceleration;
	public float StartAcceleration;

	public GameObject LevelManager;
	public GameObject TerrainGen;
	public ParticleSystem explosion;
	public ParticleSystem trail;
	public ParticleSystem crescent;
	public ParticleSystem ballEmitter;
	public Transform camera;

	private Vector3 roundPos;
	private float gridSize = 1.05f;
	private float waitBuff;
	private bool collided = false;
	public float waitTime;
	public float explosionTime;
	public float FallSpeed;
	public float displ;
	public bool nib;

	private float rotateBuff;
	void Start () {
		explosion.Stop();
	}

	public void Reset () {
		FallSpeed = StartSpeed;
		rotateBuff = 0.0f;
		collided = false;
		waitBuff = 0.0f;
		GetComponent<Renderer>().enabled = true;
		trail.Play();
		crescent.Play();
		ballEmitter.Play();
	}

	/// <summary>
	/// Tests the ball's renderer bounds against every block of every row under TerrainGen. A hit
	/// counts only if that block's LineCollider reports isColliding; the ball is then hidden, the
	/// explosion moves to the ball and plays, and the other particles stop.
	/// </summary>
	void checkCollisions() {
		if (!noClip)
			foreach (Transform line in TerrainGen.transform) {  
				foreach (Transform block in line) {
					if (GetComponent<Renderer>().bounds.Intersects(block.GetComponent<Renderer>().bounds) && block.GetComponent<LineCollider>().isColliding)
					{
						collided = true;
						GetComponent<Renderer>().enabled = false;
						explosion.transform.position = transform.position;
						explosion.Play();
						trail.Stop();
						crescent.Stop();
						ballEmitter.Stop();
					}
				} 
			}
	}

	Vector3 roundToGrid(Vector3 point) {
		// Snaps x and y to multiples of gridSize and drops z, e.g. x 2.0 gives 2.0/1.05≈1.90,
		// which rounds to 2 and becomes 2.1.
		return new Vector3(Mathf.Round(point.x/gridSize)*gridSize,Mathf.Round(point.y/gridSize)*gridSize,0.0f);
	}

	void rotateSelf() {
		int direction = 0;
		float buff = 0.0f;

		if (rotateBuff > 0)
			direction = 1;
		if (rotateBuff < 0)
			direction = -1;
		
		buff = direction * RotationSpeed * Time.deltaTime;
		
		// On the last step of a turn the step is clamped to what remains, so the angle lands
		// exactly on the 90-degree target. A coin is awarded only on that step and only before a
		// collision.
		if (Mathf.Abs(buff) > Mathf.Abs(rotateBuff)) {
			buff = rotateBuff;
			if (!collided)
				transform.parent.gameObject.GetComponent<Manager>().addCoin();
		}
		
		transform.Rotate(new Vector3(0.0f,0.0f,buff));
		
		rotateBuff -= buff;
	}

	// Update is called once per frame
	void Update () {
		if (transform.parent.GetComponent<Manager>().gameState == 0)
			if (!collided) {
				// New input is read only when no turn is in progress, so a turn cannot be
				// redirected midway. Several touches beginning in the same frame still add up.
				if (rotateBuff == 0.0f) {
					if (Input.GetKeyDown("d"))
						rotateBuff += 90.0f;
					if (Input.GetKeyDown("a"))
						rotateBuff += -90.0f;
					
					foreach (Touch touch in Input.touches) {
						if (touch.phase == TouchPhase.Began) {
							if (touch.position.x >= Screen.width/2)
								rotateBuff += 90.0f;
							if (touch.position.x < Screen.width/2)
								rotateBuff += -90.0f;
						}
					}
				}
				
				rotateSelf();
				
				//DOWN
				float timedelta = Time.deltaTime;
				// Caps the step at 0.05 s, so a long frame hitch moves the ball no further than
				// 0.05 s of fall.
				if (timedelta > 0.05f) timedelta = 0.05f;
				transform.position = transform.position - transform.up * FallSpeed * timedelta;
				ballEmitter.transform.position = transform.position + new Vector3(0,0,-0.1f);
				
				// Camera intro runs until nib is set. With displ at 0 the camera is put at height
				// 30. While it is above the ball it moves by displ, and displ drops 0.004 every
				// frame, so the descent speeds up. Once level with the ball it locks on.
				if (!nib) {
					if (displ == 0.0f) {
						camera.position = new Vector3(transform.position.x,30.0f,camera.position.z);
					}
					if (camera.position.y > transform.position.y) {
						camera.position = new Vector3(transform.position.x,camera.position.y + displ,camera.position.z);
						displ -= 0.004f;
					}
					else {
						camera.position = new Vector3(transform.position.x,transform.position.y,camera.position.z);
						nib = true;
					}
				}
				else
					camera.position = new Vector3(transform.position.x,transform.position.y,camera.position.z);
				
				FallSpeed += SpeedUp * timedelta;
				// Fall speed grows by SpeedUp per second, capped at 4.5.
				if (FallSpeed > 4.5f)
					FallSpeed = 4.5f;
				
				Vector3 rpTemp = roundToGrid(transform.position);
				// The terrain generator is asked for one block per grid cell the ball enters, not
				// once per frame.
				if (rpTemp.x != roundPos.x || rpTemp.y != roundPos.y) {
					roundPos = rpTemp;
					TerrainGen.GetComponent<TerrainGenerator>().addBlock();
				}

				checkCollisions();
			}
			else {
			rotateSelf();


			// waitBuff counts time since the hit. The explosion is stopped after explosionTime.
			// Past waitTime, gameOver is called, the ball stops falling and the counter restarts.
			if (waitBuff < waitTime)
				waitBuff += Time.deltaTime;
			
			if (waitBuff > explosionTime && explosion.isPlaying)
				explosion.Stop();
			
			if (waitBuff > waitTime) {
				explosion.Stop();
				transform.parent.gameObject.GetComponent<Manager>().gameOver();
				FallSpeed = 0.0f;
				waitBuff = 0.0f;
			}
			
		}
	}
}
