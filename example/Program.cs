using System;
using System.IO;
using UnityEngine;

// The start: sets the player's settings, loads the scene, then reads one input a line until the
// end of standard input and prints the state after each.
const string usage = "input, one a line: start | land | leave | tilt DEGREES | press left|right | release left|right"
    + " | frame [N] | drag left|right | enter left|right | sound | rate | restart";

Application.identifier = "com.example.ballstart";
Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.identifier);
Directory.CreateDirectory(Application.persistentDataPath);

Scene.Load(Scene.Name);
Console.WriteLine(Scene.current.State());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (!Scene.current.Handle(line))
    {
        Console.WriteLine(usage);
    }
    Console.WriteLine(Scene.current.State());
}
