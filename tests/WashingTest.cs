/*
 * Plays the washing scene for Princess1, reached by the constructor. The cleaning items must be
 * used in turn: soap, shampoo, pimple remover, scrubber, cucumber, lotion and steamer. The first
 * test goes through all of them into the makeup scene, checking the progress bar, the sounds, the
 * sprites and the objects removed on the way.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WashingTest : GameTest
{
	public WashingTest ()
	{
		Play ("wait 3", "tap Play", "wait 4", "tap Princess1", "wait 2");
	}

	/// <summary>Rubs half, sees the ProgressBar half full, rubs on until the foam is full, then showers and towels.</summary>
	void RubShowerAndTowel ()
	{
		// Seventy-five drags fill the progress bar about halfway; eighty-five more fill it
		// completely.
		Play ("drag Face 75");
		Assert.InRange (Find<ProgressBar> ("ProgressBar").progressImage.fillAmount, 0.4f, 0.6f);
		Play ("drag Face 85");
		Assert.Equal (1, Find<ProgressBar> ("ProgressBar").progressImage.fillAmount);
		Assert.Contains ("ShowerHead plays ShowerSound", Play ("tap Shower", "wait 5.5"));
		Assert.Contains ("SoundSource plays ShimmerSound", Play ("tap Towel", "wait 5.5"));
	}

	[Fact]
	public void EveryCleaningItemInTurnLeadsToTheMakeupScene ()
	{
		// The soap's drip sound is heard three times during its 8 seconds.
		Assert.Equal (3, Count (Play ("tap Soap", "wait 8"), "SoundSource plays DrippingDropSound"));
		RubShowerAndTowel ();
		Assert.Null (Engine.Find ("Dirt", 1));
		Assert.Null (Engine.Find ("SoapFoam", 1));

		Play ("tap Shampoo", "wait 8");
		RubShowerAndTowel ();
		Assert.Equal (0, Find<Image> ("HairBubbles").color.a, 2);

		Play ("tap PimpleRemover", "wait 2");
		for (int i = 1; i <= 6; i++)
			Assert.Contains ("PimpleRemoveSound", Play ("tap Pimple " + i, "wait 0.6"));
		Play ("wait 6");
		Assert.Null (Engine.Find ("Tray1", 1));
		Assert.Equal (0, Find<Transform> ("Tray2").position.x, 2);

		Play ("tap Scrubber", "wait 5", "drag Face 30");
		// After 30 drags the sponge's x is expected at 150·sin(29·0.3)/192, about 0.518, to three
		// decimals.
		Assert.Equal (150 * System.Math.Sin (29 * 0.3) / 192, Find<Transform> ("ScrubberSponge").position.x, 3);
		Play ("drag Face 130");
		Assert.Contains ("ShowerHead plays ShowerSound", Play ("tap Shower", "wait 5.5"));
		Play ("tap Towel", "wait 5.5");
		Assert.Null (Engine.Find ("ScrubFoam", 1));

		// The eyes are closed 4 seconds after the cucumber and open again 2 seconds later, along
		// with the sprinkle sound.
		Play ("tap Cucumber", "wait 4");
		Assert.Equal ("closedEyeSprite", Find<Image> ("Eyes").sprite.name);
		Assert.Contains ("SprinkleSound", Play ("wait 2"));
		Assert.Equal ("openedEyeSprite", Find<Image> ("Eyes").sprite.name);

		Play ("tap Lotion", "wait 2");
		// Two seconds into the lotion, the lotion image is about half filled.
		Assert.InRange (Find<Image> ("EyesLotion").fillAmount, 0.4f, 0.6f);
		Play ("wait 6");
		Assert.Null (Engine.Find ("EyesDust", 1));
		Assert.Null (Engine.Find ("Tray2", 1));
		Assert.Equal (0, Find<Transform> ("Tray3").position.x, 2);

		// Next is still absent at 2.9 seconds after the steamer and present at 3.1.
		Play ("tap Steamer", "wait 2.9");
		Assert.Null (Engine.Find ("Next", 1));
		Play ("wait 0.2");
		string heard = Play ("tap Next", "wait 1");
		Assert.Null (Engine.Find ("WashingScene", 1));
		Assert.NotNull (Engine.Find ("MakeupScene", 1));
		Assert.Contains ("MusicSource plays MakeupBgMusic", heard);
	}

	[Fact]
	public void AnItemTappedOutOfTurnDoesNothing ()
	{
		// Shampoo before soap gives no drip; after the soap it is still out of turn, because no
		// rubbing has happened yet.
		Assert.DoesNotContain ("DrippingDropSound", Play ("tap Shampoo", "wait 3"));
		Assert.Contains ("DrippingDropSound", Play ("tap Soap", "wait 8"));
		Assert.DoesNotContain ("DrippingDropSound", Play ("tap Shampoo", "wait 3"));
	}

	[Fact]
	public void HomeGoesBackToTheMainMenuAndTriesAnAdMobAd ()
	{
		string seen = Play ("tap Home", "wait 2");
		Assert.Null (Engine.Find ("WashingScene", 1));
		Assert.NotNull (Engine.Find ("MainMenuScene", 1));
		// The washing scene's Home attempts an AdMob interstitial, which fails with no fill.
		Assert.Contains ("Admob Interstitial Failed to load: No fill", seen);
	}
}
