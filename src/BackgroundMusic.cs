/*
 * Each frame, when the Music preference is 1, eases the attached audio source's volume toward 0.2
 * while the manager's game state is 1 and toward 0.8 otherwise.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {
	public GameObject manager;
	private float volume;
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().volume = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt("Music") == 1) {
			if (manager.GetComponent<Manager>().gameState == 1)
				volume = 0.2f;
			else
				volume = 0.8f;
			
			GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume,volume,2f*Time.deltaTime);
			
			transform.position = transform.parent.position;
		}
	}
}
