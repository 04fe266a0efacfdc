// The D-pad buttons send these as ints to GameUiManager.ButtonPress.
public enum PressedButton {
	None,
	Up,
	Down,
	Left,
	Right
}
