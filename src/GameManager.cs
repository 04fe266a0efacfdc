/*
 * Runs one level of a ball game: it keeps score and lives, spawns and swaps the player ball,
 * respawns it at the last checkpoint and grades the level when it is completed. Awake creates the
 * ball, counts the bonus points available and loads an interstitial ad. Start calls Respawn, which
 * reads CurrentCheckPoint, so a checkpoint must be set by then. A lost life goes through
 * DecreaseHealth, which either shows the ad or calls Resp at once; when the ad closes, onAdClosed
 * calls Resp after a short delay and loads a new ad. Pause is static and sets Time.timeScale,
 * which carries over between scenes.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GameManager : MonoBehaviour {

	public delegate void RespawnAction();

	private GameObject _cameraRig;
	private GameObject _cameraPivot;

	/// <summary>
	/// Raised at the end of every Respawn, after the ball has been moved and the camera turned.
	/// </summary>
	public event RespawnAction OnRespawn;

	public int Score = 0;
	public int Health = 5;
	public CheckpointBase CurrentCheckPoint;
	public static GameManager Instance;

	public Camera Camera;
	public static bool IsGamePaused;

	public GameObject Player { get; set; }

	public GameObject BallDefault;
	public GameObject BallLight;
	public GameObject BallHeavy;

	public FreeLookCam FreeLook;
	public Folow Sun;

	public BallType CurrentBallType;
	/// <summary>
	/// Ball type saved when the last checkpoint was reached; Respawn restores it, so a ball change
	/// made after that checkpoint is undone on death.
	/// </summary>
	public BallType PrevBallType;

	private int _maximumScore;
	private int _startHealth;

	void Awake(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		this._startHealth = Health;
		// IncreaseScore adds 50 per bonus, so this is the best score the level allows; for
		// example, 10 BonusBall objects give 500.
		this._maximumScore = FindObjectsOfType(typeof(BonusBall)).Length * 50;
		Instance = this;
		Player = Instantiate(BallDefault);
		CurrentBallType = BallType.Defaut;
		PrevBallType = BallType.Defaut;
		this._cameraRig = GameObject.FindGameObjectWithTag("CameraRig");
		this._cameraPivot = GameObject.FindGameObjectWithTag("CameraPivot");
		// Replaces the ball spawned just above and points the camera and sun at the new one, so
		// FreeLook and Sun must already be assigned.
		ChangeBall(BallType.Defaut);
		// Resets the static time scale, which may still be near zero if the previous scene ended
		// paused.
		Pause(false);


		RequestInterstitial();
	}


	public void OnQualityChange(){
		// Lower quality shortens the far clip plane (40, 90, 130 or 180 units), so less of the
		// level is drawn; Low also switches to vertex-lit rendering.
		switch (SettingsManager.Quality) {
		case QualityType.Low:
			this.Camera.renderingPath = RenderingPath.VertexLit;
			this.Camera.farClipPlane = 40;
			break;
		case QualityType.Medium:
			this.Camera.renderingPath = RenderingPath.Forward;
			this.Camera.farClipPlane = 90;
			break;
		case QualityType.High:
			this.Camera.renderingPath = RenderingPath.Forward;
			this.Camera.farClipPlane = 130;
			break;
		case QualityType.VeryHigh:
			this.Camera.renderingPath = RenderingPath.Forward;
			this.Camera.farClipPlane = 180;
			break;
		}
	}

	void Start () {
		Respawn();

		// Unity takes one cull distance per layer, 32 in all, and a zero entry falls back to the
		// far clip plane, so only layer 15 gets its own distance of 1, measured as a sphere around
		// the camera.
		float[] distances = new float[32];
		distances [15] = 1f;
		Camera.layerCullSpherical = true;
		Camera.layerCullDistances = distances;
	}
	
	void Update () {
	
	}

	public void IncreaseScore(){
		this.Score += 50;

		GameUiManager.Instance.UpdateScore();
	}

	public void DecreaseHealth(){


		Health--;

		// With ads on and one loaded, the first such death goes straight to Resp; from the second
		// on, the ad is shown and Resp is left to onAdClosed.
		if (interstitial.IsLoaded() && SettingsManager.ShowAds == 1)
		{
			showNum ++;
			
			if (showNum >= 2)
			{
				interstitial.Show();
			}
			else
			{
	
				Resp();
			}
		}
		else
		{

			Resp();
		}
	}

	/// <summary>
	/// Example: with 1 life, DecreaseHealth makes it 0 and the game ends; with 5 it becomes 4, so
	/// the ball respawns and one heart is dimmed.
	/// </summary>
	private void Resp(){
		if (Health == 0){
			GameOver();
		} else {
			Respawn();
			GameUiManager.Instance.UpdateHealth();
		}
	}

	public void SetCheckPoint(CheckpointBase checkPoint){
		this.CurrentCheckPoint = checkPoint;
		PrevBallType = CurrentBallType;
	}

	public void Respawn(){
		ChangeBall(PrevBallType);
		// Lets the checkpoint restore its own state before the ball is placed there.
		this.CurrentCheckPoint.Respawn();
		// Clearing velocity makes the ball drop onto the checkpoint from 5 units above instead of
		// keeping its old momentum.
		Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Player.transform.position = new Vector3(this.CurrentCheckPoint.transform.position.x, this.CurrentCheckPoint.transform.position.y + 5, this.CurrentCheckPoint.transform.position.z);
		// Pitches the camera pivot down 45 degrees and turns it to the checkpoint's heading.
		_cameraPivot.transform.eulerAngles = new Vector3(45, this.CurrentCheckPoint.transform.eulerAngles.y, 0f);

		if (OnRespawn != null) {
			OnRespawn();	
		}
	}
	
	public void GameOver(){
		GameUiManager.Instance.GoToState("ShowGameOver");
		Pause(true);
	}

	public static void Pause(bool pause){
		IsGamePaused = pause;
		// Paused time runs at 0.0001 rather than zero, so scaled time still moves forward, only
		// very slowly.
		Time.timeScale = pause ? 0.0001f : 1;
	}

	public void LevelCompleted(){
		Pause (true);
		// Example: 3 of 5 lives gives 0.6, 400 of 500 points gives 0.8, so mark is 1.4, which
		// earns 2 stars. The most a mark can reach is 2.0. With no BonusBall the score counts as full.
		float healthProcent = (float)Health / (float)_startHealth;
		float scoreProcent = _maximumScore == 0 ? 1 : (float)Score / (float)_maximumScore;
		float mark = healthProcent + scoreProcent;

		// Stars: none below 0.8, one from 0.8, two from 1.3 and three from 1.8.
		int star = 0;
		if (mark >= 0.8f)
			star = 1;
		
		if (mark >= 1.3f)
			star = 2;
		
		if (mark >= 1.8f)
			star = 3;

		GameUiManager.Instance.UpdateLevelComplited(star);
		bool isNewRecord;
		// Stores stars and score under the current scene index; the new-record flag is not read
		// afterwards.
		StorageManager.Levels.SetLeveleCompleted(star, Score, Application.loadedLevel, out isNewRecord);
		StorageManager.Levels.Save ();
	}

	private void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
		// Initialize InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
		interstitial.AdClosed += onAdClosed;
	}

	/// <summary>
	/// Runs when the player closes the ad: it finishes the pending death via Invoke after 0.1 s,
	/// then destroys this ad and requests another, which hooks this handler again.
	/// </summary>
	private void onAdClosed(object sender, EventArgs args)
	{
		Debug.Log ("Ad closed");
		Invoke("Resp", 0.1f);
		interstitial.Destroy();
		RequestInterstitial();
	}

	void OnDestroy(){
		interstitial.Destroy();
	}

	private InterstitialAd interstitial;
	private int showNum;

	/// <summary>
	/// Spawns the chosen prefab at the current ball's position, destroys the old ball and retargets
	/// the camera and sun; a type not listed keeps the old ball but is still recorded.
	/// </summary>
	public void ChangeBall(BallType type){
		switch (type){
		case BallType.Defaut:
			GameObject ballDefault = Instantiate(BallDefault);
			ballDefault.transform.position = Player.transform.position;
			Destroy(Player);
			Player = ballDefault;
			break;
		case BallType.Light:
			GameObject ballLight = Instantiate(BallLight);
			ballLight.transform.position = Player.transform.position;
			Destroy(Player);
			Player = ballLight;
			break;
		case BallType.Heavy:
			GameObject ballHeavy = Instantiate(BallHeavy);
			ballHeavy.transform.position = Player.transform.position;
			Destroy(Player);
			Player = ballHeavy;
			break;
		}

		this.CurrentBallType = type;
		this.FreeLook.SetTarget(Player.transform);
		this.Sun.targetTransform = Player.transform;
	}
}
