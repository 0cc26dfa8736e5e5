/// <summary>
/// The interstitial shown on the main screen, before the level map and with the bomb panel.
/// </summary>
public class InterstitialAdForLevelScript : InterstitialAdScript<InterstitialAdForLevelScript> {
}
