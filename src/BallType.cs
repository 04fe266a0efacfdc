/// <summary>
/// Ball kinds for ChangeBall; the tests show an undefined value keeps the current ball.
/// </summary>
public enum BallType {
	Defaut,
	Light,
	Heavy
}
