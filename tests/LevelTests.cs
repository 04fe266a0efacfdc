/*
 * Checks the level through its public calls: xUnit makes a new instance per test, whose
 * constructor rebuilds the scene with ten bonus balls. Each test then calls GameManager or
 * GameUiManager and asserts on positions, UI text, the Animator's last trigger and static state.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests, which share the scene and the static state, run one at a time.
public class LevelTests {

	GameManager game;
	GameUiManager ui;

	public LevelTests(){
		Level.Load(10);
		game = GameManager.Instance;
		ui = GameUiManager.Instance;
	}

	string Trigger(){ return ui.GetComponent<Animator>().lastTrigger; }

	/// <summary>
	/// Alpha of one life icon: 255 while the life is held, 120 once it is lost.
	/// </summary>
	byte Icon(int index){ return ui.HealthBar.transform.GetChild(index).GetComponent<Image>().color.a; }

	[Fact]
	public void LevelStart(){
		// The Start checkpoint is at the origin, so the ball appears 5 units above it.
		Assert.Equal(new Vector3(0, 5, 0), game.Player.transform.position);
		Assert.Equal(BallType.Defaut, game.CurrentBallType);
		Assert.Equal(5, ui.HealthBar.transform.childCount);
		Assert.Equal("0", ui.Score.text);
		Assert.True(((MeshCollider)GameObject.FindObjectsOfType(typeof(MeshCollider))[0]).smoothSphereCollisions);
		Assert.False(GameManager.IsGamePaused);
	}

	[Fact]
	public void Bonus(){
		game.IncreaseScore();
		game.IncreaseScore();
		// Two pickups show 100, so each is worth 50.
		Assert.Equal("100", ui.Score.text);
	}

	[Fact]
	public void LosingLives(){
		SettingsManager.ShowAds = 1;
		var output = new System.IO.StringWriter();
		Console.SetOut(output);
		game.ChangeBall(BallType.Light);
		// Health runs 4, 3, 2, 1: no ad has closed after the first loss, but one has by the
		// second, and each loss brings back a Defaut ball at (0, 5, 0).
		for (int health = 4; health > 0; health--) {
			game.Player.transform.position = new Vector3(7, 7, 7);
			game.DecreaseHealth();
			Assert.Equal(health, game.Health);
			Assert.Equal(health < 4, output.ToString().Contains("Ad closed"));
			Assert.Equal(new Vector3(0, 5, 0), game.Player.transform.position);
			Assert.Equal(BallType.Defaut, game.CurrentBallType);
			// At health 2, for example, icons 0 and 1 stay at 255 and icons 2 to 4 read 120.
			for (int i = 0; i < 5; i++)
				Assert.Equal(i < health ? 255 : 120, Icon(i));
		}
		game.DecreaseHealth();
		Assert.Equal("ShowGameOver", Trigger());
		Assert.True(GameManager.IsGamePaused);
	}

	[Fact]
	public void Checkpoint(){
		game.ChangeBall(BallType.Heavy);
		// Index 1 is the second checkpoint that Load made, at (20, 0, 40) with heading 90.
		game.SetCheckPoint((CheckpointBase)GameObject.FindObjectsOfType(typeof(CheckpointBase))[1]);
		game.ChangeBall(BallType.Light);
		game.DecreaseHealth();
		// The respawned ball is the type that was current at SetCheckPoint, Heavy rather than
		// Light, placed 5 above the checkpoint; the pivot takes its heading as y, with 45 on x.
		Assert.Equal(game.BallHeavy.name, game.Player.name);
		Assert.Equal(new Vector3(20, 5, 40), game.Player.transform.position);
		Assert.Equal(new Vector3(45, 90, 0), GameObject.FindGameObjectWithTag("CameraPivot").transform.eulerAngles);
	}

	[Fact]
	public void ChangingBall(){
		GameObject old = game.Player;
		Vector3 place = new Vector3(3, 1, 2);
		old.transform.position = place;
		game.ChangeBall(BallType.Light);
		Assert.Equal(game.BallLight.name, game.Player.name);
		Assert.Equal(place, game.Player.transform.position);
		Assert.DoesNotContain(old, GameObject.FindObjectsOfType(typeof(GameObject)));
		Level.Frame("LateUpdate");
		Assert.Equal(place, game.FreeLook.transform.position);
		Assert.Equal(place, game.Sun.transform.position);

		GameObject light = game.Player;
		// An undefined BallType keeps the same ball object but is still recorded as current.
		game.ChangeBall((BallType)7);
		Assert.Same(light, game.Player);
		Assert.Equal((BallType)7, game.CurrentBallType);
	}

	[Fact]
	public void LevelCompleted(){
		// Lives, score of 500, stars.
		foreach (int[] row in new[] { new[] { 3, 400, 2 }, new[] { 4, 500, 3 }, new[] { 4, 0, 1 }, new[] { 1, 0, 0 } }) {
			// Traced: 3 lives with 400 give 2 stars, 4 with 500 give 3, 4 with 0 give 1, and 1
			// with 0 gives 0.
			game.Health = row[0];
			game.Score = row[1];
			game.LevelCompleted();
			Image[] stars = { ui.LevelComplitedStar1, ui.LevelComplitedStar2, ui.LevelComplitedStar3 };
			Assert.Equal(row[2], stars.Count(star => star.sprite == ui.FilledStar));
			Assert.Equal(row[1].ToString(), ui.LevelComplitedScore.text);
		}
		Assert.Equal("ShowLevelComplited", Trigger());
		Assert.True(GameManager.IsGamePaused);

		// A level no earlier run has stored.
		int level = new Random().Next(1000, int.MaxValue);
		bool isNewRecord;
		// Repeating the best score is no record; only a higher one is, as 300, 300, 301 show.
		foreach (int[] row in new[] { new[] { 300, 1 }, new[] { 300, 0 }, new[] { 301, 1 } }) {
			StorageManager.Levels.SetLeveleCompleted(1, row[0], level, out isNewRecord);
			Assert.Equal(row[1] == 1, isNewRecord);
		}
	}

	[Fact]
	public void Quality(){
		float[] farClips = { 40, 90, 130, 180 };
		// Low gives VertexLit with a far clip of 40; Medium, High and VeryHigh give Forward with
		// 90, 130 and 180.
		for (int quality = 0; quality < 4; quality++) {
			SettingsManager.Quality = (QualityType)quality;
			game.OnQualityChange();
			Assert.Equal(quality == 0 ? RenderingPath.VertexLit : RenderingPath.Forward, game.Camera.renderingPath);
			Assert.Equal(farClips[quality], game.Camera.farClipPlane);
		}
	}

	[Fact]
	public void PauseAndResume(){
		ui.Pause(true);
		Assert.Equal("ShowPause", Trigger());
		// Pausing leaves timeScale at 0.0001, not 0; resuming moves Overlay to x 10000 and
		// restores 1.
		Assert.Equal(0.0001f, Time.timeScale);
		ui.Pause(false);
		Assert.Equal("ShowHud", Trigger());
		Assert.Equal(new Vector3(10000, 0, 0), ui.Overlay.transform.localPosition);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Controls(){
		// Each tuple holds the control setting and whether the D-pad and the joystick show;
		// Pause(false) applies it.
		foreach (var (type, dPad, joystick) in new[] { (ControlType.Sensor, false, false), (ControlType.Joystick, false, true), (ControlType.DPad, true, false) }) {
			SettingsManager.ControlType = type;
			ui.Pause(false);
			Assert.Equal(dPad, ui.DPad.activeSelf);
			Assert.Equal(joystick, ui.Joystick.activeSelf);
		}
		// The pressed button stays held, so Left then Up add up to a velocity of (-1, 0, 1);
		// pausing clears it.
		ui.ButtonPress((int)PressedButton.Left);
		Level.Frame("Update");
		ui.ButtonPress((int)PressedButton.Up);
		Level.Frame("Update");
		Assert.Equal(new Vector3(-1, 0, 1), game.Player.GetComponent<Rigidbody>().velocity);
		ui.Pause(true);
		Assert.Equal(PressedButton.None, ui.PressedButton);
	}

	[Fact]
	public void LoadingLevel(){
		MainMenuManager.bannerView = new BannerView();
		int level = Application.loadedLevel;
		ui.Pause(true);
		// The load has finished when this returns: the banner is hidden, the loading panel
		// replaces the HUD, and the level is one higher.
		ui.LoadNextLevel();
		Assert.True(MainMenuManager.bannerView.IsHidden);
		Assert.True(LoadingManager.Instance.LoadingPanel.activeSelf);
		Assert.False(ui.HUD.activeSelf);
		Assert.True(LoadingManager.Instance.ProgressBar.value > 0);
		Assert.False(GameManager.IsGamePaused);
		Assert.Equal(level + 1, Application.loadedLevel);

		MainMenuManager.bannerView = null;
		// With no banner set, Replay still shows the loading panel and keeps loadedLevel at level
		// + 1.
		Level.Load(10);
		GameUiManager.Instance.Replay();
		Assert.True(LoadingManager.Instance.LoadingPanel.activeSelf);
		Assert.Equal(level + 1, Application.loadedLevel);
	}

	[Fact]
	public void ExtraLife(){
		game.DecreaseHealth();
		ui.GetExtraLife();
		Assert.True(GameManager.IsGamePaused);
		ui.AddExtraLife();
		Assert.Equal(5, game.Health);
		Assert.Equal(255, Icon(4));
		Assert.True(ui.ExtraLifePanel.activeSelf);
		Assert.False(ui.HUD.activeSelf);
		ui.CloseAddExtraLifeDialog();
		Assert.True(ui.HUD.activeSelf);
		Assert.False(ui.ExtraLifePanel.activeSelf);
		Assert.False(GameManager.IsGamePaused);
		ui.GetExtraLife();
		ui.AdFailed();
		Assert.False(GameManager.IsGamePaused);
	}
}
