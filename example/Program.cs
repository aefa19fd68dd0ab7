using System;
using System.Linq;

// The engine's part: loads the scene and runs it at 60 frames a second of game time, one typed
// command a line from standard input until it ends. "keyboard" drives the player from the arrow keys.
var scene = new GameScene(args.Contains("keyboard"));
string line;
while ((line = Console.ReadLine()) != null)
{
	bool known;
	try
	{
		known = scene.Run(line);
	}
	catch (FormatException)
	{
		known = false;
	}
	if (!known)
		Console.WriteLine(GameScene.Commands);
}
