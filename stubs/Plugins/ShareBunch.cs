// Stands in for the ShareBunch plug-in, Android's share sheet: the shared text goes to standard output.
using System;

public class ShareBunch
{
	static readonly ShareBunch instance = new ShareBunch ();

	public static ShareBunch GetInstance ()
	{
		return instance;
	}

	public void ShareText (string text)
	{
		Console.WriteLine ("share: " + text);
	}
}
