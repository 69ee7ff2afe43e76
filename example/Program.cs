// The host's program: loads the scene, then plays the commands of standard input, one a line:
// name TEXT, click NAME, tap, key escape, wait SECONDS, device METHOD [ARG], quit. It prints
// what the game prints, and ends on quit, at the end of input or when the game quits.
using System;
using System.Globalization;
using UnityEngine;

bool quit = false;
Application.quitting += () => quit = true;
Scene.Load();
Engine.Step();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	string arg = words.Length > 1 ? words[1] : null;
	switch (words[0])
	{
	case "name":
		if (!Scene.SubmitName(arg ?? string.Empty))
			Console.WriteLine("> no name input to fill");
		break;
	case "click":
		if (!Scene.Click(arg))
			Console.WriteLine("> nothing to click: " + arg);
		break;
	case "tap":
		Engine.Tap();
		break;
	case "key":
		if (arg == "escape")
			Engine.PressKey(KeyCode.Escape);
		else
			Console.WriteLine("> unknown key: " + arg);
		break;
	case "wait":
		float seconds;
		if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Console.WriteLine("> wait takes seconds: " + arg);
		for (int frame = 0; frame < Math.Round(seconds / Engine.FrameTime) && !quit; frame++)
			Engine.Step();
		continue;
	case "device":
		string[] message = arg == null ? new string[] { string.Empty } : arg.Split(' ', 2);
		if (message[0] == "onIapSucceed")
			Console.WriteLine("> refused: purchases come only from billing");
		else
			Engine.SendLater("GameMgr", message[0], message.Length > 1 ? message[1] : null);
		break;
	case "quit":
		quit = true;
		continue;
	default:
		Console.WriteLine("> unknown command: " + line);
		continue;
	}
	Engine.Step();
}
