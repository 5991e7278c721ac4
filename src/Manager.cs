/*
 * Runs a play session: Start seeds the stored high score, loads an interstitial ad and calls
 * resetLevel, which re-spawns child objects. addCoin counts coins during play. gameOver saves a
 * new best, may show an ad, moves the GUIController's death and menu positions, sets gameState to
 * 1 and reports achievements and the leaderboard score.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Manager : MonoBehaviour {
	
	public int coinCount;
	public int gameState;
	public int hS;
	public GameObject alpha;
	public GameObject GUIController;
	private InterstitialAd interstitial;
	/// <summary>
	/// Seconds added in Update since scene start or the last ad shown; gameOver compares this with
	/// 75.
	/// </summary>
	float timeBuff = 0;
	
	// Use this for initialization
	void Awake () 
	{
	}
	
	public void CreateAndLoadInterstitial()
	{
		// Each call replaces the previous ad object and starts a new load; every event handler is
		// empty.
		interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");
		
		interstitial.AdLoaded += (object sender, System.EventArgs args) => {
		};
		interstitial.AdFailedToLoad += (object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args) => {
		};
		interstitial.AdOpened += (object sender, System.EventArgs args) => {
		};
		interstitial.AdClosing += (object sender, System.EventArgs args) => {
		};
        interstitial.AdClosed += (object sender, System.EventArgs args) => {
		};
		interstitial.AdLeftApplication += (object sender, System.EventArgs args) => {
		};
		
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	// Use this for initialization
	void Start () 
	{
		if (!PlayerPrefs.HasKey("HighScoreLvl1")) PlayerPrefs.SetInt("HighScoreLvl1", 0);
		CreateAndLoadInterstitial();
		resetLevel();
		
		// A Particles value of 0, which is also what an absent key reads as, stops the child
		// effect; any other value plays it.
		if (PlayerPrefs.GetInt("Particles") == 0) transform.Find("Tiny Lines").particleSystem.Stop();
		else transform.Find("Tiny Lines").particleSystem.Play();
	}
	
	public void gameOver()
	{
		Debug.Log("Game Over");
		alpha.renderer.enabled = true;
		
		if (coinCount > PlayerPrefs.GetInt("HighScoreLvl1"))
		{
			PlayerPrefs.SetInt("HighScoreLvl1", coinCount);
			Debug.Log("Set to "+coinCount);
		}
				
		// timeBuff resets only when an ad actually shows, so if none was loaded a fresh request is
		// made and the next game over tries again.
		if (timeBuff > 75)
		{
			if (interstitial.IsLoaded()) 
			{
				interstitial.Show();
				timeBuff = 0;
				Debug.Log("Ad!");
			}
			CreateAndLoadInterstitial();
		}
		
		GUIController.GetComponent<GUIController>().deathPos = 460;
		GUIController.GetComponent<GUIController>().menuPos = 775;
		gameState = 1;
		// hS must be set before reportScore, because it reads it; the Social API runs on the main thread.
		hS = PlayerPrefs.GetInt("HighScoreLvl1");
		reportScore();
		
		//upload to G+
		if (coinCount == PlayerPrefs.GetInt("HighScoreLvl1"))
		{
			Social.ReportScore(PlayerPrefs.GetInt("HighScoreLvl1"), "YOUR_LEADERBOARD_ID", (bool success) => {
    			if (success)
    			{
    				Debug.Log("Uploaded score");
    			}
			});
		}
	}
	
	void reportScore()
	{
		// Checks are cumulative: a best of 35 passes the first three, so achievements 1 to 3 are
		// reported complete.
		if (hS > 9) 
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0f, (bool success) => {});
		}
		if (hS > 19) 
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100.0f, (bool success) => {});
		}
		if (hS > 29) 
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100.0f, (bool success) => {});
		}
		if (hS > 39) 
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100.0f, (bool success) => {});
		}
		if (hS > 49) 
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100.0f, (bool success) => {});
		}
	}
	
	public void addCoin()
	{
		coinCount ++;
	}
	
	public void resetLevel()
	{
		gameState = 0;
		alpha.renderer.enabled = false;
		
		Transform ball = transform.Find("Ball");
		ball.position = transform.Find("SpawnPoint").position;
		ball.rotation = Quaternion.identity;
		ball.gameObject.GetComponent<BallBehaviour>().Reset();
		
		transform.Find("Main Camera").rotation = Quaternion.identity;
		transform.Find("Main Camera").position = new Vector3(transform.Find("Main Camera").position.x, transform.Find("Main Camera").position.y, -6);
		
		coinCount = 0;
		
		// Iterating a Transform visits its direct children, so each coin under CoinGroup is
		// revealed again.
		foreach (Transform item in transform.Find("CoinGroup"))
        {
            item.GetComponent<CoinBehaviour>().reveal();
        }
		
		transform.Find("TerrainGen").GetComponent<TerrainGenerator>().beginInit();
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeBuff += Time.deltaTime;
	}
}
