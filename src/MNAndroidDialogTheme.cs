/// <summary>
/// Enumerates dialog themes: device default, Holo, each dark or light, and traditional.
/// </summary>
public enum MNAndroidDialogTheme {
	ThemeDeviceDefaultDark = 0,
	ThemeDeviceDefaultLight = 1,
	ThemeHoloDark = 2,
	ThemeHoloLight = 3,
	ThemeTraditional = 4,
}
