/*
 * Rebuilds the whole level in code: it destroys every live object, creates the manager, ball
 * prefabs, camera rig, sun, checkpoints, bonus balls, ground and UI, and wires them into the
 * managers' fields. Only after every field is set does it send Awake and then Start to the scene.
 * Frame broadcasts one message name to the scene and drives each later frame.
 */
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part for one level: builds the scene as its scene file would and sends messages.
public static class Level {

	public static void Load(int bonusBalls){
		// The array is taken before any Destroy, so removing objects does not disturb the loop.
		foreach (GameObject old in GameObject.FindObjectsOfType(typeof(GameObject)))
			GameObject.Destroy(old);

		GameManager game = Make<GameManager>("GameManager");
		game.BallDefault = Prefab<Rigidbody>("BallDefault");
		game.BallLight = Prefab<Rigidbody>("BallLight");
		game.BallHeavy = Prefab<Rigidbody>("BallHeavy");
		// The control script goes on each prefab itself, so every ball copied from one carries it.
		foreach (GameObject ball in new[] { game.BallDefault, game.BallLight, game.BallHeavy })
			ball.AddComponent<BallUserControl>();
		game.Camera = Make<Camera>("Camera");
		game.FreeLook = new GameObject("CameraRig") { tag = "CameraRig" }.AddComponent<FreeLookCam>();
		new GameObject("CameraPivot").tag = "CameraPivot";
		game.Sun = Make<Folow>("Sun");
		// The Start checkpoint sits at the origin with heading 0 and is the current one from the
		// outset.
		game.CurrentCheckPoint = Checkpoint("Start", Vector3.zero, 0);
		Checkpoint("Checkpoint", new Vector3(20, 0, 40), 90);
		for (int i = 0; i < bonusBalls; i++)
			Make<BonusBall>("BonusBall");
		Make<MeshCollider>("Ground").gameObject.AddComponent<SmoothCollision>();

		GameObject canvas = new GameObject("UI");
		canvas.AddComponent<Animator>();
		GameUiManager ui = canvas.AddComponent<GameUiManager>();
		ui.HealthBar = Make<GridLayoutGroup>("HealthBar");
		ui.Score = Make<Text>("Score");
		ui.HealthPrefab = Prefab<RectTransform>("Health");
		ui.HealthPrefab.AddComponent<Image>();
		ui.Overlay = new GameObject("Overlay");
		ui.LevelComplitedScore = Make<Text>("LevelComplitedScore");
		ui.LevelComplitedStar1 = Make<Image>("Star1");
		ui.LevelComplitedStar2 = Make<Image>("Star2");
		ui.LevelComplitedStar3 = Make<Image>("Star3");
		// Two separate sprites, so a star's state is told by which of these objects it holds.
		ui.Star = new Sprite();
		ui.FilledStar = new Sprite();
		ui.DPad = new GameObject("DPad");
		ui.Joystick = new GameObject("Joystick");
		ui.GetExtraLifeButton = new GameObject("GetExtraLifeButton");
		ui.ExtraLifePanel = new GameObject("ExtraLifePanel");
		ui.HUD = new GameObject("HUD");
		LoadingManager loading = canvas.AddComponent<LoadingManager>();
		loading.ProgressBar = Make<Slider>("ProgressBar");
		loading.LoadingPanel = new GameObject("LoadingPanel");
		loading.DeactivatedElement = ui.HUD;

		Frame("Awake");
		Frame("Start");
	}

	/// <summary>
	/// Works on a snapshot: objects created during the message miss it this frame, and objects
	/// destroyed during it still receive it.
	/// </summary>
	public static void Frame(string message){
		foreach (GameObject gameObject in GameObject.FindObjectsOfType(typeof(GameObject)))
			gameObject.SendMessage(message);
	}

	private static T Make<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	// A prefab is an asset, kept out of the scene.
	private static GameObject Prefab<T>(string name) where T : Component, new() {
		GameObject prefab = Make<T>(name).gameObject;
		// Destroy only takes it off the scene list, so it stays usable as a template for copies.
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
