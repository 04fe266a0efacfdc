/*
 * Plays the level from the console: it loads the level with the bonus-ball count from the first
 * argument, 10 by default, and prints a status line. Each input line then calls one member by
 * reflection, runs an Update and a LateUpdate frame, reloads the level if a load was started, and
 * prints again. A line that throws prints its error, and the loop goes on until input ends.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Each input line is what a button, trigger or settings screen would do: Type Member [value].
int bonusBalls = args.Length > 0 ? int.Parse(args[0]) : 10;
Level.Load(bonusBalls);
Print();
string line;
while ((line = Console.ReadLine()) != null) {
	try {
		Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		Level.Frame("Update");
		Level.Frame("LateUpdate");
		// A load that was started has made its level active by now.
		if (LoadingManager.Instance.LoadingPanel.activeSelf)
			Level.Load(bonusBalls);
		Print();
	} catch (Exception e) {
		Console.WriteLine("cannot do \"" + line + "\": " + (e.InnerException ?? e).Message);
	}
}

static void Run(string[] words){
	Type type = typeof(GameManager).Assembly.GetType(words[0], true);
	FieldInfo field = type.GetField(words[1], BindingFlags.Public | BindingFlags.Static);
	if (field != null) {
		// A public static field takes the third word, e.g. SettingsManager ControlType Joystick.
		field.SetValue(null, Value(words[2], field.FieldType));
		return;
	}
	MethodInfo method = type.GetMethod(words[1]) ?? throw new ArgumentException("no member " + words[1]);
	// Parameters take the following words in order; too few words throw, and the loop reports it.
	object[] values = method.GetParameters().Select((parameter, i) => Value(words[2 + i], parameter.ParameterType)).ToArray();
	// Instance methods run on the first live component of the type, e.g. GameUiManager Pause True.
	method.Invoke(method.IsStatic ? null : GameObject.FindObjectsOfType(type)[0], values);
}

static object Value(string word, Type type){
	if (type.IsEnum)
		return Enum.Parse(type, word);
	if (typeof(CheckpointBase).IsAssignableFrom(type))
		return GameObject.FindObjectsOfType(type).Cast<Component>().First(checkpoint => checkpoint.gameObject.name == word);
	return Convert.ChangeType(word, type);
}

static void Print(){
	GameManager game = GameManager.Instance;
	GameUiManager ui = GameUiManager.Instance;
	Transform bar = ui.HealthBar.transform;
	string lives = "";
	for (int i = 0; i < bar.childCount; i++)
		lives += bar.GetChild(i).GetComponent<Image>().color.a < 255 ? "o" : "*";
	GameObject[] panels = { ui.DPad, ui.Joystick, ui.HUD, ui.ExtraLifePanel, LoadingManager.Instance.LoadingPanel };
	int stars = new[] { ui.LevelComplitedStar1, ui.LevelComplitedStar2, ui.LevelComplitedStar3 }.Count(star => star.sprite == ui.FilledStar);
	Console.WriteLine($"level {Application.loadedLevel} | screen {ui.GetComponent<Animator>().lastTrigger} | paused {GameManager.IsGamePaused}"
		+ $" | score {ui.Score.text} | lives {lives} | ball {game.CurrentBallType} at {game.Player.transform.position}"
		+ $" velocity {game.Player.GetComponent<Rigidbody>().velocity} | rig {game.FreeLook.transform.position} | far clip {game.Camera.farClipPlane}"
		+ $" | on {string.Join(",", panels.Where(panel => panel.activeSelf).Select(panel => panel.name))} | stars {stars} | progress {LoadingManager.Instance.ProgressBar.value}");
}
