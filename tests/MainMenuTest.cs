/*
 * Tests the main menu, which the constructor reaches by waiting 5 seconds past the splash. The
 * tests tap menu objects and read the printed lines, the toggles, the audio sources and the ad
 * stubs' flags. Any ad flag a test sets is cleared again by GameTest's Dispose.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MainMenuTest : GameTest
{
	public MainMenuTest ()
	{
		Play ("wait 5");
	}

	[Fact]
	public void MusicAndSoundStayOffAcrossARestart ()
	{
		Play ("tap Music", "tap Sound");
		Assert.True (Find<AudioSource> ("MusicSource").mute);
		Assert.True (Find<AudioSource> ("SoundSource").mute && Find<AudioSource> ("SoundLoopSource").mute);

		// The game is relaunched on the same preferences file, so only what the game saved there
		// can carry the muted state across.
		Engine.Reset ();
		Host.Launch (prefs);
		string heard = Play ("wait 3");
		Assert.False (Find<Toggle> ("Music").isOn);
		Assert.False (Find<Toggle> ("Sound").isOn);
		Assert.True (Find<AudioSource> ("MusicSource").mute);
		Assert.True (Find<AudioSource> ("SoundSource").mute && Find<AudioSource> ("SoundLoopSource").mute);
		// With sound off after the restart, the welcome voice is not heard.
		Assert.DoesNotContain ("WelcomToPrincessMakeover", heard);

		Play ("tap Music");
		Assert.False (Find<AudioSource> ("MusicSource").mute);
		Assert.True (SoundController.IsMusicOn ());
	}

	[Fact]
	public void TitleTapsPlayTheButtonSoundAndBounceTheLogo ()
	{
		Assert.Contains ("SoundSource plays ButtonSound", Play ("tap Logo", "wait 0.3"));
		// At 0.3 seconds the logo is still mid-bounce, above 1.05; by 1.5 seconds it is back to
		// scale 1.
		Assert.True (Find<Transform> ("Logo").localScale.x > 1.05f);
		Play ("wait 1.2");
		Assert.Equal (1, Find<Transform> ("Logo").localScale.x, 2);

		Play ("tap Play", "wait 2");
		Assert.Contains ("SoundSource plays ButtonSound", Play ("tap Title", "wait 0.3"));
		Assert.True (Find<Transform> ("Title").localScale.x > 1.05f);
	}

	[Fact]
	public void RateUsOpensTheAndroidStorePage ()
	{
		// Host sets the platform to Android, so the Android store link is the one expected.
		Assert.Contains ("open https://play.google.com/store/apps/details?id=ANDROID_PACKAGE_ID", Play ("tap RateUs"));
	}

	[Fact]
	public void ShareGivesTheTextAndStoreLinkToTheShareSheet ()
	{
		Assert.Contains ("share: I’m making great sweetie princess, you can create your princess too,  Get it here: https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID", Play ("tap Share"));
	}

	[Fact]
	public void MoreFunShowsTheMoreAppsPageElseAUnityAd ()
	{
		Advertisement.ready = true;
		// With more apps not ready, the first tap shows the Chartboost failure and then falls back
		// to the Unity ad.
		string seen = Play ("tap MoreFun");
		Assert.Contains ("CB didFailToLoadMoreApps: NoAdFound at location: Default", seen);
		Assert.Contains ("Unity Ad was successfully shown.", seen);

		// The Unity Ads stub clears ready when it shows, so it is set again here; with more apps
		// ready too, the Unity ad is not asked for.
		Chartboost.moreAppsReady = Advertisement.ready = true;
		seen = Play ("tap MoreFun");
		Assert.Contains ("Chartboost more apps page at Default", seen);
		Assert.DoesNotContain ("Unity Ad", seen);
	}

	[Fact]
	public void PlayShowsTheCharactersAndAPickStartsTheWashing ()
	{
		string heard = Play ("tap Play", "wait 3");
		Assert.Null (Engine.Find ("MainMenuScene", 1));
		Assert.Contains ("SoundSource plays WhichCharacterDoYouLike", heard);
		Assert.Equal (1, Find<Transform> ("Princess3").localScale.x, 2);
		Play ("wait 1.4");
		Assert.True (Find<Transform> ("Princess1").localScale.x > 1.05f);

		heard = Play ("tap Princess2", "wait 1");
		Assert.Null (Engine.Find ("CharacterSelectionScene", 1));
		Assert.NotNull (Engine.Find ("WashingScene", 1));
		Assert.Contains ("MusicSource plays WashingBgMusic", heard);
	}

	[Fact]
	public void EveryThirtiethTapTriesAnAd ()
	{
		// Taps 1 to 29 make no ad attempt, tap 30 does, and the count starts again, so tap 60
		// makes the next one.
		string seen = Play (Enumerable.Repeat ("tap Logo", 29).ToArray ());
		Assert.DoesNotContain ("didFailToLoadInterstitial", seen);
		seen = Play ("tap Logo");
		Assert.Contains ("CB didFailToLoadInterstitial: NoAdFound at location Default", seen);
		Assert.Contains ("AppLovin interstitial ad failed to load.", seen);
		Assert.DoesNotContain ("didFailToLoadInterstitial", Play (Enumerable.Repeat ("tap Logo", 29).ToArray ()));
		Assert.Contains ("didFailToLoadInterstitial", Play ("tap Logo"));
	}

	[Theory]
	[InlineData ("Chartboost", "CB didDisplayInterstitial: Default", "AppLovin")]
	[InlineData ("AppLovin", "AppLovin Shown", "Unity Ad")]
	[InlineData ("Unity Ads", "Unity Ad was successfully shown.", "AdMob")]
	public void TheBestAdIsTheFirstReadyNetworkAndTheRestAreNotAsked (string network, string shown, string notAsked)
	{
		// Only the named network is ready. In the AppLovin row, Chartboost is not ready, AppLovin
		// shows its ad on the 30th tap, and no Unity Ad line is printed.
		Chartboost.interstitialReady = network == "Chartboost";
		AppLovin.interstitialReady = network == "AppLovin";
		Advertisement.ready = network == "Unity Ads";
		string seen = Play (Enumerable.Repeat ("tap Logo", 30).ToArray ());
		Assert.Contains (shown, seen);
		Assert.DoesNotContain (notAsked, seen);
	}
}
