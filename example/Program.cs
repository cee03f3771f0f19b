// Starts the game on the host and reads commands from standard input, one a line, until its end.
using System;
using System.IO;

Host.Launch (Path.Combine (Path.GetTempPath (), "PrincessMakeover.prefs"));
string line;
while ((line = Console.ReadLine ()) != null)
	Host.Run (line);
