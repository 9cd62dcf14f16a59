// Starts the game as the engine would: scene 0 is loaded and started, then the commands typed on
// standard input are carried out, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var session = new Session();
        Console.WriteLine(Session.Usage);
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            session.Run(line);
        }
    }
}
