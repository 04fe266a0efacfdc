// Set by the settings screen, which is not part of this level.
public static class SettingsManager {

	public static QualityType Quality = QualityType.High;
	public static ControlType ControlType = ControlType.DPad;
	// 1 shows ads.
	public static int ShowAds = 1;
}
