// Example host: does the engine's part. It builds the level and runs one line of typed input after another.
using System;
using UnityEngine;

var level = new Level();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    if (line.Trim() == "scene") Console.WriteLine(level.Scene());
    else
    {
        level.Play(line);
        Console.WriteLine(level.Status());
    }
}
