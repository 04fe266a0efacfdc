using UnityEngine;
using UnityEngine.UI;

// Does the engine's part for one level: builds the scene as its scene file would and sends messages.
public static class Level {

	public static void Load(int bonusBalls){
		foreach (GameObject old in GameObject.FindObjectsOfType(typeof(GameObject)))
			GameObject.Destroy(old);

		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.BallDefault = Prefab<Rigidbody>("BallDefault");
		game.BallLight = Prefab<Rigidbody>("BallLight");
		game.BallHeavy = Prefab<Rigidbody>("BallHeavy");
		foreach (GameObject ball in new[] { game.BallDefault, game.BallLight, game.BallHeavy })
			ball.AddComponent<BallUserControl>();
		game.Camera = new GameObject("Camera").AddComponent<Camera>();
		game.FreeLook = new GameObject("CameraRig") { tag = "CameraRig" }.AddComponent<FreeLookCam>();
		new GameObject("CameraPivot").tag = "CameraPivot";
		game.Sun = new GameObject("Sun").AddComponent<Folow>();
		game.CurrentCheckPoint = Checkpoint("Start", Vector3.zero, 0);
		Checkpoint("Checkpoint", new Vector3(20, 0, 40), 90);
		for (int i = 0; i < bonusBalls; i++)
			new GameObject("BonusBall").AddComponent<BonusBall>();
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<MeshCollider>();
		ground.AddComponent<SmoothCollision>();

		GameObject canvas = new GameObject("UI");
		canvas.AddComponent<Animator>();
		GameUiManager ui = canvas.AddComponent<GameUiManager>();
		ui.GameCamera = game.Camera;
		ui.HealthBar = new GameObject("HealthBar").AddComponent<GridLayoutGroup>();
		ui.Score = new GameObject("Score").AddComponent<Text>();
		ui.HealthPrefab = Prefab<RectTransform>("Health");
		ui.HealthPrefab.AddComponent<Image>();
		ui.Overlay = new GameObject("Overlay");
		ui.LevelComplitedScore = new GameObject("LevelComplitedScore").AddComponent<Text>();
		ui.LevelComplitedStar1 = new GameObject("Star1").AddComponent<Image>();
		ui.LevelComplitedStar2 = new GameObject("Star2").AddComponent<Image>();
		ui.LevelComplitedStar3 = new GameObject("Star3").AddComponent<Image>();
		ui.Star = new Sprite { name = "Star" };
		ui.FilledStar = new Sprite { name = "FilledStar" };
		ui.DPad = new GameObject("DPad");
		ui.Joystick = new GameObject("Joystick");
		ui.GetExtraLifeButton = new GameObject("GetExtraLifeButton");
		ui.ExtraLifePanel = new GameObject("ExtraLifePanel");
		ui.HUD = new GameObject("HUD");
		LoadingManager loading = canvas.AddComponent<LoadingManager>();
		loading.ProgressBar = new GameObject("ProgressBar").AddComponent<Slider>();
		loading.LoadingPanel = new GameObject("LoadingPanel");
		loading.DeactivatedElement = ui.HUD;

		Frame("Awake");
		Frame("Start");
	}

	public static void Frame(string message){
		foreach (GameObject gameObject in GameObject.FindObjectsOfType(typeof(GameObject)))
			gameObject.SendMessage(message);
	}

	// A prefab is an asset, kept out of the scene.
	private static GameObject Prefab<T>(string name) where T : Component, new() {
		GameObject prefab = new GameObject(name);
		prefab.AddComponent<T>();
		GameObject.Destroy(prefab);
		return prefab;
	}

	private static CheckpointBase Checkpoint(string name, Vector3 position, float heading){
		GameObject checkpoint = new GameObject(name);
		checkpoint.transform.position = position;
		checkpoint.transform.eulerAngles = new Vector3(0, heading, 0);
		return checkpoint.AddComponent<CheckpointBase>();
	}
}
