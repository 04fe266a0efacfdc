/// <summary>
/// Graphics levels; the tests expect far clip planes of 40, 90, 130 and 180.
/// </summary>
public enum QualityType {
	Low,
	Medium,
	High,
	VeryHigh
}
