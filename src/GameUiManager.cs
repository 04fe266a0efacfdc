/*
 * Drives the in-game UI: the heart bar, the score text, the control widgets and the animator
 * states for HUD, pause, game over and level complete. GameManager reaches it through the static
 * Instance, which Start assigns. Animator states are entered through GoToState, which first brings
 * the Overlay on screen. Hearts are never removed: losing or gaining a life only changes the alpha
 * of the heart at index Health, so the bar keeps one child for each starting life. The extra-life
 * flow pauses the game, restores a heart, and unpauses when its dialog closes.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GameUiManager : MonoBehaviour {

	private Animator _animator;

	public Camera GameCamera;

	public GridLayoutGroup HealthBar;
	public Text Score;
	public GameObject HealthPrefab;

	public static GameUiManager Instance;

	public GameObject Overlay;

	public Text LevelComplitedScore;
	public Image LevelComplitedStar1;
	public Image LevelComplitedStar2;
	public Image LevelComplitedStar3;

	public Sprite Star;
	public Sprite FilledStar;

	public GameObject DPad;
	public GameObject Joystick;
	public PressedButton PressedButton;

	public GameObject GetExtraLifeButton;
	public GameObject ExtraLifePanel;
	public GameObject HUD;

	void Start () {
		Instance = this;
		this._animator = GetComponent<Animator>();

		// One heart for each starting life, and the grid's constraint count is set to that same
		// number.
		this.HealthBar.constraintCount = GameManager.Instance.Health;
		for (int i = 0; i < GameManager.Instance.Health; i ++){
			GameObject health = (GameObject)Instantiate(HealthPrefab, Vector3.zero, Quaternion.identity);
			// Setting transform.parent keeps world values, so local rotation, scale and position
			// are reset to seat the heart inside the layout.
			health.transform.parent = HealthBar.transform;
			RectTransform rectTransform = health.GetComponent<RectTransform>();
			rectTransform.localRotation = Quaternion.identity;
			rectTransform.localScale = Vector3.one;
			rectTransform.localPosition = Vector3.zero;
		}

		UpdateScore();

		UpdateControls();

		this.GetExtraLifeButton.SetActive(false);
		this.ExtraLifePanel.SetActive(false);
	}

	private void UpdateControls(){
		if (SettingsManager.ControlType == ControlType.DPad){
			DPad.SetActive (true);
			Joystick.SetActive (false);
		}
		
		if (SettingsManager.ControlType == ControlType.Joystick){
			DPad.SetActive (false);
			Joystick.SetActive (true);
		}

		// Sensor control needs no on-screen widget, so both are hidden.
		if (SettingsManager.ControlType == ControlType.Sensor){
			DPad.SetActive (false);
			Joystick.SetActive (false);
		}

		// Resets the player ball's input every time the widgets are switched.
		GameManager.Instance.Player.GetComponent<BallUserControl>().ResetControl();

	}

	public void UpdateHealth(){
		// Runs after Health has been decremented, so index Health is the heart just lost; for
		// example, going from 5 to 4 dims child 4, the fifth heart.
		Transform child = this.HealthBar.transform.GetChild(GameManager.Instance.Health);
		child.GetComponent<Image>().color = new Color32(255, 255, 255, 120);
	}

	public void IncreaseHeaalth(){
		// Must run before Health is raised, as AddExtraLife does, so that index Health is the last
		// dimmed heart.
		Transform child = this.HealthBar.transform.GetChild(GameManager.Instance.Health);
		child.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
	}

	public void UpdateScore(){
		this.Score.text = GameManager.Instance.Score.ToString();
	}

	public void UpdateLevelComplited(int stars){

		LevelComplitedStar1.sprite = stars > 0 ? this.FilledStar : this.Star;
		LevelComplitedStar2.sprite = stars > 1 ? this.FilledStar : this.Star;
		LevelComplitedStar3.sprite = stars > 2 ? this.FilledStar : this.Star;


		LevelComplitedScore.text = GameManager.Instance.Score.ToString();
		GoToState("ShowLevelComplited");
	}

	public void Pause(bool isPause){
		if (isPause)
			this.GoToState("ShowPause");
		else {
			this.GoToState("ShowHud");
			// GoToState put the Overlay at the origin; for the HUD it is moved 10000 units
			// sideways, off screen, while staying active.
			Overlay.transform.localPosition = new Vector3(10000, 0, 0);
		}

		this.UpdateControls();

		GameManager.Pause(isPause);
	}

	public void GoToState(string state){
		Overlay.SetActive(true);
		Overlay.transform.localPosition = Vector3.zero;
		this._animator.SetTrigger(state);
	}

	public void LoadLevel(int level){
		LoadingManager.Instance.LoadLevel(level);
	}
	
	public void Replay(){
		LoadingManager.Instance.LoadLevel(Application.loadedLevel);
	}
	public void LoadNextLevel(){
		LoadingManager.Instance.LoadLevel(Application.loadedLevel + 1);
	}


	public void ButtonPress(int button){
		// Maps a UI button's index straight to a PressedButton value.
		this.PressedButton = (PressedButton)button;
	}

	public void GetExtraLife(){
		GameManager.Pause(true);
	}
	
	public void CloseAddExtraLifeDialog(){
		this.ExtraLifePanel.SetActive(false);
		this.HUD.SetActive(true);
		GameManager.Pause(false);
	}
	
	/// <summary>
	/// Grants a life: hides the HUD, shows the confirmation panel and restores the heart before
	/// Health is raised.
	/// </summary>
	public void AddExtraLife(){
		this.HUD.SetActive(false);
		this.GetExtraLifeButton.SetActive(false);
		this.ExtraLifePanel.SetActive(true);
		isExtraLifeAdded = true;
		IncreaseHeaalth();
		GameManager.Instance.Health ++;
	}

	private bool isExtraLifeAdded = false;
	public void AdFailed(){
		GameManager.Pause(false);
	}


}
