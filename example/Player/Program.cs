// The Player: does the host's part. It starts the game on scene 0 (or the scene named as its argument), then reads
// commands from standard input, one a line: look, click PATH, type PATH TEXT, wait SECONDS, back, push KEY VALUE, quit.
using System;
using System.Globalization;
using UnityEngine;

Scenes.SceneList.Register();
Host.Start(args.Length > 0 ? args[0] : null);
Console.WriteLine("scene " + Host.Scene + " (type look, click PATH, type PATH TEXT, wait SECONDS, back, push KEY VALUE, quit)");
string line;
while ((line = Console.ReadLine()) != null)
{
    // The limit of three parts keeps TEXT whole, so "type a/b hello world" gives "type", "a/b" and
    // "hello world".
    var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (parts.Length == 0) continue;
    switch (parts[0])
    {
        case "look": Console.Write(Host.Look()); break;
        // The path is everything after the six characters "click ", so a path with spaces survives
        // where the split would cut it.
        case "click" when parts.Length > 1: Report(Host.Click(line.Trim().Substring(6))); break;
        case "type" when parts.Length > 1: Report(Host.Type(parts[1], parts.Length > 2 ? parts[2] : "")); break;
        // Invariant culture makes "0.5" parse the same on every locale; a number that fails to
        // parse falls to the help line.
        case "wait" when parts.Length > 1 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds): Host.Wait(seconds); Console.WriteLine("scene " + Host.Scene); break;
        case "back": Host.Back(); Console.WriteLine("scene " + Host.Scene); break;
        case "push" when parts.Length > 2: Host.Push(parts[1], parts[2]); Console.WriteLine("pushed " + parts[1] + " " + parts[2]); break;
        case "quit": return;
        default: Console.WriteLine("commands: look, click PATH, type PATH TEXT, wait SECONDS, back, push KEY VALUE, quit"); break;
    }
    // A command can make the game ask to quit, and that ends the loop here.
    if (Application.quitRequested) return;
}

// A refused tap or typing still lets the game run its second, as every command does.
static void Report(string result)
{
    Console.WriteLine(result);
    if (!result.StartsWith("clicked") && !result.StartsWith("typed")) Host.Wait(Host.CommandTime);
}
