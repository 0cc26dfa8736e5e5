/// <summary>
/// The interstitial shown in a level: after its result and before a refresh.
/// </summary>
public class InterstitialAdForNextLevel : InterstitialAdScript<InterstitialAdForNextLevel> {
}
