/*
 * Launches the game and follows the splash into the main menu, checking the timing of the music,
 * the welcome voice, the ad attempts and the menu objects.
 */
using Xunit;

public class LaunchTest : GameTest
{
	[Fact]
	public void SplashLeadsToTheMainMenuWithItsMusicVoiceAndAds ()
	{
		// At 0.9 seconds the splash is still up and the menu music has not started.
		string heard = Play ("wait 0.9");
		Assert.NotNull (UnityEngine.Engine.Find ("Splash", 1));
		Assert.DoesNotContain ("MainMenuBgMusic", heard);

		heard = Play ("wait 3.5", "show");
		Assert.Null (UnityEngine.Engine.Find ("Splash", 1));
		Assert.True (heard.IndexOf ("MusicSource plays MainMenuBgMusic") < heard.IndexOf ("SoundSource plays WelcomToPrincessMakeover"));
		Assert.Contains ("CB didFailToLoadInterstitial: NoAdFound at location Default", heard);
		Assert.Contains ("AppLovin interstitial ad failed to load.", heard);
		Assert.Contains ("Admob Interstitial Failed to load: No fill", heard);
		// Count matches whole trimmed lines of the show tree, so each menu object must be active
		// exactly once.
		foreach (string name in new [] { "Logo", "Play", "MoreFun", "RateUs", "Sound", "Music", "Share" })
			Assert.Equal (1, Count (heard, name));
	}
}
