using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the game on a fresh world, with its own preferences file, and reads what the game prints.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();
	/// <summary>
	/// A temp file per test keeps saved settings from one test out of the next.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName ();

	protected GameTest ()
	{
		// Redirect before launching so that what the launch prints is captured too.
		Console.SetOut (output);
		Host.Launch (prefs);
	}

	/// <summary>Runs the commands as a player types them; returns what they printed.</summary>
	protected string Play (params string [] commands)
	{
		// Only text printed after this point is returned, so earlier scene output never satisfies
		// an assert.
		int start = output.GetStringBuilder ().Length;
		foreach (string command in commands)
			Host.Run (command);
		return output.ToString ().Substring (start);
	}

	protected static int Count (string text, string line)
	{
		return text.Split ('\n').Count (l => l.Trim () == line);
	}

	protected static T Find<T> (string name, int n = 1)
	{
		return Engine.Find (name, n).GetComponent<T> ();
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		Engine.Reset ();
		// Tests set these static flags to fake a ready ad; without the reset, the next test would
		// see them.
		Chartboost.interstitialReady = Chartboost.moreAppsReady = AppLovin.interstitialReady = Advertisement.ready = InterstitialAd.ready = false;
		File.Delete (prefs);
	}
}
