/// <summary>
/// Input modes; per the tests, Sensor shows neither the D-pad nor the joystick.
/// </summary>
public enum ControlType {
	DPad,
	Joystick,
	Sensor
}
