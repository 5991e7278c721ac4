/*
 * Draws the main menu with immediate-mode GUI on a fixed 1920x1080 layout scaled to the real
 * screen; Start loads "Testscene" and Exit quits.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	public Rect versionBox;
	Vector3 scale;
	public GUISkin hbskin;
	
	float w = 1920, h = 1080;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnGUI()
	{
		scale.x = Screen.width/w;
		scale.y = Screen.height/h;
		scale.z = 1;
		GUI.skin = hbskin;
		var svMat = GUI.matrix;
		// Scaling the GUI matrix lets fixed rects fit any screen: at 960x540 the scale is 0.5, so
		// Start at x 400 draws at 200.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		//version box
		GUI.Box(new Rect(460,100,1000,100), "<size=100>You have fallen...</size>");
		GUI.Box(versionBox, "<size=60>Alpha build 0.4</size>");

		if (GUI.Button(new Rect(400, 465, 400, 150),"<size=80>Start</size>"))
		{
			Application.LoadLevel("Testscene");
		}
		if (GUI.Button(new Rect(1120, 465, 400, 150),"<size=80>Exit</size>"))
		{
			Application.Quit();
		}
		
		GUI.matrix = svMat; // restore matrix before returning
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
