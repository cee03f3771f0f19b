/*
 * Checks the dressing scene, reached anew for each test by the constructor. The constructor plays
 * the whole route through washing and makeup: it picks hair 2 and necklace 3, picks in the other
 * makeup categories, then taps Next. Each test then plays more commands and asserts on the printed
 * lines and on components found by name. Finish is shared by the last three tests, which need the
 * finished look.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressingTest : GameTest
{
	readonly string start;

	public DressingTest ()
	{
		Play (MakeupTest.ToMakeup);
		// These hair and necklace picks are the ones the first test expects to see carried into
		// the dressing scene.
		Play ("tap HairButton", "wait 1", "tap SubGridButton 2", "tap NecklaceButton", "wait 1", "tap SubGridButton 3", "wait 2.5");
		Play (MakeupTest.Categories ("Earrings", "Eyebrow", "EyedownShadow", "CheekBlusher", "Eyelash", "Lens"));
		// Only the output of this last step is kept, so the assertion about the dressing music
		// rests on the scene change alone.
		start = Play ("wait 3.5", "tap Next", "wait 2");
	}

	/// <summary>Every dressing category, each with a pick, then the next-scene button.</summary>
	string Finish ()
	{
		Play (MakeupTest.Categories ("Bag", "Crown", "Shoes", "Necklace", "Mask", "Hair"));
		return Play ("wait 3.5", "tap Next", "wait 4");
	}

	[Fact]
	public void TheCharacterStartsWithTheMakeupsHairAndNecklace ()
	{
		Assert.Null (Engine.Find ("MakeupScene", 1));
		Assert.Contains ("MusicSource plays DressingBgMusic", start);
		// The makeup picks survive the scene change; a button N puts the sprite named "N" on its
		// part.
		Assert.Equal ("2", Find<Image> ("Hair").sprite.name);
		Assert.Equal ("3", Find<Image> ("Necklace").sprite.name);
		// No bag is shown until one is picked.
		Assert.Null (Engine.Find ("Bag", 1));
	}

	[Fact]
	public void APickPutsTheMatchingSpriteOnTheCharacter ()
	{
		Assert.Contains ("BeautifulBags", Play ("tap BagButton", "wait 1", "tap SubGridButton 3"));
		Assert.Equal ("3", Find<Image> ("Bag").sprite.name);
	}

	[Fact]
	public void SevenCategoriesFinishWithTheFrameAndThePhotoIsSaved ()
	{
		string heard = Finish ();
		Assert.Contains ("SoundSource plays ThankYouImReady", heard);
		// After the closing animation the frame has grown to scale 1 and the character has shrunk
		// to 0.7, each within two decimals.
		Assert.Equal (1, Find<Transform> ("Frame").localScale.x, 2);
		Assert.Equal (0.7f, Find<Transform> ("Character").localScale.x, 2);
		Assert.NotNull (Engine.Find ("FrameParticles", 1));
		Assert.Equal (1, Find<Transform> ("Home").localScale.x, 2);

		heard = Play ("tap Capture");
		Assert.Contains ("SoundSource plays CaptureSound", heard);
		// The CaptureAndSave stub names its pictures by album count, so the first capture is
		// Screenshot1.png.
		Assert.Contains ("Screen Captured Successfully : Screenshot1.png", heard);
		Assert.Equal (new [] { "Screenshot1.png" }, GameController.SharedInstance ().snapShot.album);
	}

	[Fact]
	public void ReplayGoesBackToTheCharacterSelectionAndTriesAChartboostAd ()
	{
		Finish ();
		string seen = Play ("tap Replay", "wait 2");
		Assert.Null (Engine.Find ("DressingScene", 1));
		Assert.NotNull (Engine.Find ("CharacterSelectionScene", 1));
		// No test makes a Chartboost interstitial ready, so the attempt shows up only as its
		// failure line.
		Assert.Contains ("CB didFailToLoadInterstitial: NoAdFound at location Default", seen);
	}

	[Fact]
	public void HomeGoesBackToTheMainMenuAndTriesAChartboostAd ()
	{
		Finish ();
		string seen = Play ("tap Home", "wait 2");
		Assert.Null (Engine.Find ("DressingScene", 1));
		Assert.NotNull (Engine.Find ("MainMenuScene", 1));
		Assert.Contains ("CB didFailToLoadInterstitial: NoAdFound at location Default", seen);
	}
}
