using System;
using Stubs;
using UnityEngine;

// Starts the game on the "Main Menu" scene and reads the player's commands, one a line.
Console.WriteLine(Game.Start());
string line;
while (Engine.Running && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(Game.Run(line));
}
PlayerPrefs.Save();
