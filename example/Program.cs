// Starts the game: builds the scene, then plays it from the commands read on standard input.
using System;

var scene = new Scene();
Console.WriteLine("ready: type commands (show, click 1, down X Y, move X Y, up, wait S, ...)");
string line;
while ((line = Console.ReadLine()) != null)
{
    try { scene.Command(line); }
    catch (Exception exception) { Console.WriteLine(exception.Message); }
}
