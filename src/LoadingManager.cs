/*
 * Shows a loading panel and loads a scene asynchronously, updating a progress slider. Scene
 * activation is held until loading reaches 90 percent; the game is then unpaused and the scene
 * allowed to activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {

	public Slider ProgressBar;
	public GameObject LoadingPanel;
	public GameObject DeactivatedElement;

	public static LoadingManager Instance;

	void Start() {
		this.LoadingPanel.SetActive(false);
		Instance = this;
	}
	
	void Update() {
	}

	public void LoadLevel(int level){
		if (MainMenuManager.bannerView != null)
			MainMenuManager.bannerView.Hide ();
		DeactivatedElement.SetActive(false);
		LoadingPanel.SetActive(true);
		StartCoroutine(LoadLevelAsync(level));
	}

	public IEnumerator LoadLevelAsync(int level) {
		AsyncOperation status = Application.LoadLevelAsync(level);
		// While activation is held, progress stops at 0.9, so the loop ends there instead of
		// waiting for isDone.
		status.allowSceneActivation = false;
		while (!status.isDone && status.progress < 0.9f) {
			// Progress from 0 to 0.9 shows as 0 to 90 on the slider.
			ProgressBar.value = status.progress * 100;
			yield return null;
		}
		// The time scale is static, so it is reset before the new scene activates.
		GameManager.Pause(false);
		status.allowSceneActivation = true;
		yield return status;
	}
}
