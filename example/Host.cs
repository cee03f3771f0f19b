// The host's command loop: tap, drag, wait and show, delivered to the engine stand-in.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>A fresh world with its preferences in that file, started at the splash scene.</summary>
	public static void Launch (string prefsPath)
	{
		Engine.Reset ();
		PlayerPrefs.path = prefsPath;
		Application.platform = RuntimePlatform.Android;
		Scenes.Register ();
		Application.LoadLevel ("Splash");
		Engine.Step ();
	}

	/// <summary>Runs one command: `tap NAME [N]`, `drag NAME COUNT`, `wait SECONDS` or `show`.</summary>
	public static void Run (string line)
	{
		string [] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words [0] == "wait")
			Engine.Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
		else if (words [0] == "show")
			Show ();
		else if (words [0] == "tap" || words [0] == "drag")
		{
			GameObject go = Engine.Find (words [1], words [0] == "tap" && words.Length > 2 ? int.Parse (words [2]) : 1);
			if (go == null)
				Console.WriteLine ("no active object named " + words [1]);
			else if (words [0] == "tap")
				Engine.Tap (go);
			else
				Engine.Drag (go, int.Parse (words [2]));
		}
		else
			Console.WriteLine ("unknown command: " + line);
	}

	/// <summary>The renderer's stand-in: the active objects as an indented tree, each Image with its sprite's name.</summary>
	static void Show ()
	{
		foreach ((GameObject go, int depth) in Engine.ActiveObjects ())
		{
			Image image = go.GetComponent<Image> ();
			string sprite = image && image.sprite ? " [" + image.sprite.name + "]" : "";
			Console.WriteLine (new string (' ', 2 * depth) + go.name + sprite);
		}
	}
}
