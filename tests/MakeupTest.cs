/*
 * Tests the makeup scene, which the constructor reaches by playing ToMakeup. ToMakeup and
 * Categories are public and static so that DressingTest can reuse them to reach the dressing
 * scene. The tests check the sprites picked from the grid, the main grid's hiding and the Next
 * button's timing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MakeupTest : GameTest
{
	/// <summary>From the launch through character selection and every washing item to the makeup scene.</summary>
	public static readonly string [] ToMakeup = new [] {
		"wait 3", "tap Play", "wait 4", "tap Princess1", "wait 2",
		"tap Soap", "wait 8", "drag Face 160", "tap Shower", "wait 5.5", "tap Towel", "wait 5.5",
		"tap Shampoo", "wait 8", "drag Face 160", "tap Shower", "wait 5.5", "tap Towel", "wait 5.5",
		"tap PimpleRemover", "wait 2", "tap Pimple 1", "tap Pimple 2", "tap Pimple 3", "tap Pimple 4", "tap Pimple 5", "tap Pimple 6", "wait 6",
		"tap Scrubber", "wait 5", "drag Face 160", "tap Shower", "wait 5.5", "tap Towel", "wait 5.5",
		"tap Cucumber", "wait 6", "tap Lotion", "wait 7", "tap Steamer", "wait 3.5", "tap Next", "wait 2" };

	/// <summary>Taps these grid categories, each with a pick.</summary>
	public static string [] Categories (params string [] names)
	{
		// For example, Categories ("Hair", "Bag") gives six commands: tap HairButton, wait 1, tap
		// SubGridButton 1, then the same three for BagButton.
		return names.SelectMany (n => new [] { "tap " + n + "Button", "wait 1", "tap SubGridButton 1" }).ToArray ();
	}

	readonly string start;

	public MakeupTest ()
	{
		start = Play (ToMakeup);
	}

	[Fact]
	public void APickPutsTheMatchingSpriteOnTheCharacter ()
	{
		Assert.Contains ("Admob Banner Failed to load: No fill", start);
		// Before any category is tapped, the grid shows sprites 1 to 3, and a pick lands on the
		// lips.
		Assert.Equal (new [] { "1", "2", "3" }, Enumerable.Range (1, 3).Select (i => Find<Image> ("SubGridButton", i).sprite.name));
		Play ("tap SubGridButton 2");
		Assert.Equal ("2", Find<Image> ("Lips").sprite.name);

		Assert.Contains ("HowMyHairLooking", Play ("tap HairButton", "wait 1", "tap SubGridButton 3"));
		Assert.Equal ("3", Find<Image> ("Hair").sprite.name);
		// The hair index is zero-based, so button 3 gives index 2.
		Assert.Equal (2, GameController.SharedInstance ().SelectedHairIndex);
	}

	[Fact]
	public void TheNecklaceHidesTheMainGridForTwoAndAHalfSeconds ()
	{
		Play ("tap NecklaceButton", "wait 1", "tap SubGridButton 2", "wait 2");
		// Two seconds after the necklace pick the main grid is lowered to -150, and by 3.1 seconds
		// it is back at 0.
		Assert.Equal (-150, Find<RectTransform> ("MainGrid").anchoredPosition.y);
		Assert.Equal (1, GameController.SharedInstance ().SelectedNecklaceIndex);
		Play ("wait 1.1");
		Assert.Equal (0, Find<RectTransform> ("MainGrid").anchoredPosition.y);
	}

	[Fact]
	public void NineCategoriesBringTheNextSceneButtonAndEightDoNot ()
	{
		Play (Categories ("Hair", "Earrings", "Eyebrow", "EyedownShadow", "CheekBlusher", "Eyelash", "Lens"));
		Play ("wait 4");
		Assert.Null (Engine.Find ("Next", 1));
		// After the mask tap, Next is still absent at 2.9 seconds and present at 3.1.
		Play ("tap MaskButton", "wait 2.9");
		Assert.Null (Engine.Find ("Next", 1));
		Play ("wait 0.2");
		Assert.NotNull (Engine.Find ("Next", 1));
	}

	[Fact]
	public void HomeGoesBackToTheMainMenuAndTriesAUnityAd ()
	{
		Advertisement.ready = true;
		string seen = Play ("tap Home", "wait 2");
		Assert.Null (Engine.Find ("MakeupScene", 1));
		Assert.NotNull (Engine.Find ("MainMenuScene", 1));
		Assert.Contains ("Unity Ad was successfully shown.", seen);
	}
}
