/*
 * Draws the immediate-mode HUD and game-over panel on a 1920x1200 layout scaled to the screen.
 * OnGUI shows the turn count and a fading TAP hint during the first run. While the manager's game
 * state is 1 it also draws a dimmed overlay with result text and menu, share, leaderboard and
 * achievement buttons. Update eases the panel offsets, advances the exit fade and turns gradient
 * alphas into hex strings used in rich-text colors. Once the panel's offset passes 2100 it is
 * parked again and the manager's resetLevel is called.
 */
using UnityEngine;



public class GUIController : MonoBehaviour {
	Vector3 scale;
	public GUISkin hbskin;
	public Rect rekt;
	public Transform ball;
	public Texture2D shadowTextureB;
	public Texture2D shadowTextureR;
	public Texture2D shadowTextureC;
	public Texture2D whitebg;
	public Texture2D greySq;
	public Texture2D whiteSq;
	public AudioSource buttonClick;
	/// <summary>
	/// Reference layout size. Every Rect in OnGUI is in these units and GUI.matrix scales them,
	/// e.g. a 960x600 screen gives a scale of 0.5 on both axes.
	/// </summary>
	float w = 1920;
	float h = 1200;
	public static float fadeValue;
	public static float fadeSpeed = 1.5f;
	/// <summary>
	/// deathOffset is the panel's drawn x, eased each frame toward deathPos. At -3010 the panel
	/// sits far left of the visible area; the restart tap sets deathPos to 2200, so the panel
	/// slides off to the right.
	/// </summary>
	float deathOffset = -3010;
	public float deathPos = -3010;
	/// <summary>
	/// menuOffset follows menuPos the same way. The restart tap sends it toward -1200, and once it
	/// passes -800 both jump to 3000.
	/// </summary>
	float menuOffset = 5000;
	public float menuPos = 5000;
	bool exit;
	Texture2D dimBG;
	Texture2D fadeTexture;
	public Gradient tapGradient;
	public Gradient scoreGradient;
	Color dummyColor;
	string tapAlpha;
	string scoreAlpha;
	float tapBuff = 0.0f;
	/// <summary>
	/// Stays true for about five seconds, because Update grows tapBuff by 0.2 per second and clears
	/// this once it exceeds 1.
	/// </summary>
	bool firstRun = true;
	// Use this for initialization
	void Start () {
		firstRun = true;

		dimBG = new Texture2D(1,1);
		dimBG.SetPixel(0,0,new Color32(0, 0, 0, 127));
		dimBG.Apply();
		exit = false;
		fadeValue = 0;
		fadeTexture = new Texture2D(1,1);
		fadeTexture.SetPixel(0,0,new Color32(193, 141, 85, 255));
		fadeTexture.Apply();

		whitebg = Resources.Load("Background") as Texture2D;
		
		greySq = new Texture2D(1,1);
		greySq.SetPixel(1,1,new Color32(217, 179, 213, 255));
		greySq.Apply();
		whiteSq = new Texture2D(1,1);
		whiteSq.SetPixel(1,1,new Color32(255, 197, 224, 255));
		whiteSq.Apply();
	}
	
	void OnGUI () {
		// w and h are floats, so the division keeps fractions, e.g. 1280/1920 gives about 0.67.
		scale.x = Screen.width/w; // calculate hor scale
		scale.y = Screen.height/h; // calculate vert scale
		scale.z = 1;

		GUI.skin = hbskin;
		
		GUI.skin.box.normal.background = whitebg;
		GUI.skin.button.normal.background  = whitebg;

		GUIStyle upGui = new GUIStyle(GUI.skin.button);
		upGui.font = (Font)Resources.Load("JosefinSans-Thin", typeof(Font));

		Matrix4x4 svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		// scoreAlpha is a two-digit hex alpha appended to a six-digit color, forming #RRGGBBAA
		// tags so the score fades in with the first-run hint.
		GUI.Label(new Rect(30,15,500,200), "<size=85><color=#000000" + scoreAlpha + ">TURNS</color></size><size=100><color=#ffffff" + scoreAlpha + "> " + transform.parent.GetComponent<Manager>().coinCount + "</color></size>");
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;

		if(firstRun) {
			// Hint labels sit at the left and right margins, matching the screen halves the ball
			// reads as left and right turns.
			GUI.Label(new Rect(100,h/2,300,160), "<size=140><color=" + tapAlpha + ">TAP</color></size>");
			GUI.Label(new Rect(w - 300 - 100,h/2,300,160), "<size=140><color=" + tapAlpha + ">TAP</color></size>");
		}


		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		Font orgFont = GUI.skin.label.font;

		if (transform.parent.GetComponent<Manager>().gameState == 1) {

			string plural = "S";

			GUI.DrawTexture(new Rect(0,0,w,h), dimBG);

			if (transform.parent.GetComponent<Manager>().coinCount == 1)
				plural = string.Empty;

			Color storeColor = GUI.color;

			GUIStyle lightText = new GUIStyle(GUI.skin.label);
			lightText.font = (Font)Resources.Load("JosefinSans-Light", typeof(Font));

			// The panel is a wide box with the default background plus a narrow right column drawn
			// with greySq. whiteSq then becomes the box background for later boxes.
			boxMaker(deathOffset - 200,h/2 - 425,1350,850,0);
			GUI.skin.box.normal.background = greySq;
			boxMaker(deathOffset + 650,h/2 - 425,550,850,0);
			GUI.skin.box.normal.background = whiteSq;
			GUI.skin.button.alignment = TextAnchor.UpperLeft;
			GUI.skin.label.alignment = TextAnchor.UpperLeft;

			GUI.Label(new Rect(deathOffset - 200 + 25,h/2 - 425+20,800,200), "<size=100>YOU MANAGED <color=#d9b3e0>" + transform.parent.GetComponent<Manager>().coinCount + "</color> TURN" + plural + ".</size>");

			GUI.Label(new Rect(deathOffset - 200 + 25,h/2 - 205,800,300), "<size=100>YOUR BEST SCORE SO FAR IS <color=#d9b3e0>" + PlayerPrefs.GetInt("HighScoreLvl1") + ".</color></size>", lightText);
			
			GUI.Label(new Rect(deathOffset - 200 + 25,h/2 + 200,800,200), "<color=black><size=80>TAP ANYWHERE TO TRY AGAIN...</size></color>");

			GUI.skin.button.normal.background = greySq;
			GUI.skin.button.hover.background = greySq;
			GUI.skin.button.active.background = greySq;

			if (buttonMaker(deathOffset + 650,h/2 + 280,550,120, "<size=110><color=white>MENU</color></size>", 0)) {
				exit = true;
			}
			if (buttonMaker(deathOffset + 650,h/2 + 30,550,160, "<size=70><color=#3b5998>SHARE TO\nFACEBOOK</color></size>", 0)) {
				string targetURL = "https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.Tortevan.Faller";
				Application.OpenURL(targetURL);
			}
			if (buttonMaker(deathOffset + 650,h/2 - 155,550,160, "<size=70><color=#00aced>SHARE TO\nTWITTER</color></size>", 0)) {
				string targetURL = "http://twitter.com/home?status=My+high+score+on+Fallen+is+" + PlayerPrefs.GetInt("HighScoreLvl1") + "!+Can+you+beat+me?+Get+it+here:+https://play.google.com/store/apps/details?id=com.Tortevan.Faller";
				Application.OpenURL(targetURL);
			}
			//going up
			if (buttonMaker(deathOffset + 650,h/2 - 285,550,120, "<size=70><color=white>LEADERBOARD</color></size>", 0)) {
				// These buttons open the platform UI only for an authenticated local user;
				// otherwise the click just plays the sound.
				if (Social.localUser.authenticated == true)
					Social.ShowLeaderboardUI();
			}
			if (buttonMaker(deathOffset + 650,h/2 - 415,550,120, "<size=70><color=white>ACHIEVEMENTS</color></size>", 0)) {
				if (Social.localUser.authenticated == true)
					Social.ShowAchievementsUI();
			}
			
			GUI.skin.button.normal.background = whiteSq;
			GUI.skin.button.hover.background = whiteSq;
			GUI.skin.button.active.background = whiteSq;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;

			// Update raises fadeValue. Its alpha is written into the 1x1 fadeTexture drawn over
			// everything, and the menu scene loads once alpha exceeds 0.985, about 0.66 s after
			// exit at fadeSpeed 1.5.
			if (exit) {
				fadeTexture.SetPixel(0,0, new Color32(255, 197, 224, (byte)(fadeValue*255)));
				fadeTexture.Apply();
				GUI.DrawTexture(new Rect(0,0,w,h), fadeTexture);
				if (fadeTexture.GetPixel(0,0).a > 0.985f) {
					Application.LoadLevel("Menu");
				}
			}
			// The restart button spans the whole layout but is drawn fully transparent. A tap
			// sends both panels toward their off-screen targets. GUI.color is restored afterwards
			// so later drawing is visible.
			GUI.color = new Color(1,1,1,0);

			if (GUI.Button (new Rect(0,0,3000,h),"<size=72>Restart</size>")) {
				deathPos = 2200;
				menuPos = -1200;
			}

			GUI.color = storeColor;
		}



		// These wrap checks run outside the state-1 block. When the panel passes 2100 on its way
		// to 2200, both values snap back to -3010 and the level resets.
		if (deathOffset > 2100) {
			deathOffset = -3010;
			deathPos = -3010;
			transform.parent.GetComponent<Manager>().resetLevel();
		}
		if (menuOffset < -800) {
			menuOffset = 3000;
			menuPos = 3000;
		}
		GUI.matrix = svMat; 
	}

	/// <summary>
	/// Draws a box with no content. When shadow is 1 it adds bottom, right and corner shadow strips
	/// 13 units thick, inset 5 from the box's start. Always returns 1.
	/// </summary>
	public int boxMaker(float left, float top, float width, float height, int shadow) {
		Rect box = new Rect(left,top,width,height);
		GUI.Box(box, GUIContent.none);
		
		if (shadow == 1) {
			GUI.DrawTexture(new Rect(box.x + 5,box.y + box.height,box.width - 5,13),shadowTextureB);
			GUI.DrawTexture(new Rect(box.x + box.width,box.y + 5,13,box.height - 5),shadowTextureR);
			GUI.DrawTexture(new Rect(box.x + box.width,box.y + box.height,13,13),shadowTextureC);
		}
		return 1;
	}

	/// <summary>
	/// Uses the same shadow drawing as boxMaker. Returns true for the click event and plays
	/// buttonClick when the SFX preference is 1.
	/// </summary>
	public bool buttonMaker(float left, float top, float width, float height, string text, int shadow) {
		bool answer = false;
		Rect box = new Rect(left,top,width,height);
		if(GUI.Button(box,text)) {
			answer = true;
			if(PlayerPrefs.GetInt ("SFX") == 1)
				buttonClick.Play();
		}
		
		if (shadow == 1) {
			GUI.DrawTexture(new Rect(box.x + 5,box.y + box.height,box.width - 5,13),shadowTextureB);
			GUI.DrawTexture(new Rect(box.x + box.width,box.y + 5,13,box.height - 5),shadowTextureR);
			GUI.DrawTexture(new Rect(box.x + box.width,box.y + box.height,13,13),shadowTextureC);
		}
		return answer;
	}

	// Update is called once per frame
	void Update () {
		// A lerp factor of 5*deltaTime closes that share of the remaining gap each frame, about 8%
		// at 60 fps, so the motion eases out.
		deathOffset = Mathf.Lerp(deathOffset,deathPos, 5f * Time.deltaTime);
		menuOffset = Mathf.Lerp(menuOffset,menuPos, 5f * Time.deltaTime);
		// OnGUI runs for several events a frame, so the exit fade advances here, once a frame.
		if (exit)
			fadeValue += Time.deltaTime * fadeSpeed;

		// Both gradients are sampled at tapBuff. Alpha 0..1 is scaled to 0..255, written as
		// lowercase hex and padded to two digits, e.g. 0.03 gives 7, then 07.
		if (firstRun) {
			tapBuff += 0.2f*Time.deltaTime;
			if (tapBuff > 1.0f) 
				firstRun = false;
			dummyColor = tapGradient.Evaluate(tapBuff%1.0f);
			string txt = ((int)(dummyColor[3]*255)).ToString("x");
			
			if (txt.Length == 1)
				txt = "0" + txt;
			
			tapAlpha = "#ffffff" + txt;

			dummyColor = scoreGradient.Evaluate(tapBuff%1.0f);
			txt = ((int)(dummyColor[3]*255)).ToString("x");
			
			if (txt.Length == 1)
				txt = "0" + txt;
			
			scoreAlpha = txt;
		}
		else {
			// After the first run the score text is fully opaque.
			scoreAlpha = "ff";
		}
	}
}
