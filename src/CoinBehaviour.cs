using UnityEngine;

public class CoinBehaviour : MonoBehaviour {
	public bool hidden = false;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// hidden mirrors the renderer's state; change both together through hide and reveal.
	/// </summary>
	public void hide() {
		GetComponent<Renderer>().enabled = false;
		hidden = true;
	}

	public void reveal()
	{
		GetComponent<Renderer>().enabled = true;
		hidden = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
